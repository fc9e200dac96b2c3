// Stand-in for Microsoft SQL Server: accepts Mono's SqlClient on a loopback port and serves each
// connection with a TdsSession over one SQLite file per database.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStub
{
    internal static class Program
    {
        /// <summary>Arguments: [port (default 1433, 0 = any free port)] [data folder (default: current directory)].</summary>
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string dataFolder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on " + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client, dataFolder).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
