/*
 * Hands out one ComToken per ComPort number for the whole process: the first request for a port
 * creates and stores it under a lock on the shared static dictionary, and later requests for that
 * port get the same instance.
 */
using System.Collections.Generic;
using OBMEVAN.Data.IDAL.PullSDK;

namespace OBMEVAN.MachinesManager
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
    public class ComTokenManager
    {
        protected static Dictionary<int, ComToken> dicComPort_Token = new Dictionary<int, ComToken>();
        public static ComToken GetComToken(int ComPort)
        {
            lock (dicComPort_Token)
            {
                if (dicComPort_Token.ContainsKey(ComPort))
                    return dicComPort_Token[ComPort];
                ComToken token = new ComToken(ComPort);
                dicComPort_Token.Add(ComPort, token);
                return token;
            }
        }
    }
}
