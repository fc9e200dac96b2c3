/*
 * Holds one native connection handle for the device in DevInfo. Each data call takes the lock from
 * Token, connects through Open when needed, and then passes its arguments straight to the matching
 * native function. The handle lives until DevInfo is replaced, which disconnects it. A failed
 * connect leaves the handle zero, so the next call tries again.
 */
using System;
using System.Runtime.InteropServices;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// The device in DevInfo through the panel's pull SDK library (plcommpro). Connects on first
    /// use: by TCP, or by RS485 when ConnectType is 0. Devices on one serial port take turns
    /// through that port's ComToken; a TCP device takes its calls one at a time.
    /// </summary>
    public class DevServer : IDeviceServer
    {
        private const string PullSdk = "plcommpro";
        /// <summary>The pull SDK's "command not sent", returned when the device cannot be connected.</summary>
        private const int NotSent = -1;

        /// <summary>
        /// Must be set before any data call, because Token and Open read its fields.
        /// </summary>
        private Machines m_devInfo = null;
        /// <summary>
        /// Zero means not connected. Open connects lazily and keeps only a non-zero handle.
        /// </summary>
        private IntPtr m_handle = IntPtr.Zero;

        [DllImport(PullSdk, EntryPoint = "Connect")]
        private static extern IntPtr PullConnect(string parameters);

        [DllImport(PullSdk, EntryPoint = "Disconnect")]
        private static extern void PullDisconnect(IntPtr handle);

        [DllImport(PullSdk, EntryPoint = "SetDeviceData")]
        private static extern int PullSetDeviceData(IntPtr handle, string tableName, string data, string options);

        /// <summary>
        /// The buffer is passed by reference to its first byte so the native side writes into the
        /// managed array. Callers pass element 0 of the array and its full length as bufferSize.
        /// </summary>
        [DllImport(PullSdk, EntryPoint = "GetDeviceData")]
        private static extern int PullGetDeviceData(IntPtr handle, ref byte buffer, int bufferSize, string tableName, string fieldNames, string filter, string options);

        [DllImport(PullSdk, EntryPoint = "GetDeviceDataCount")]
        private static extern int PullGetDeviceDataCount(IntPtr handle, string tableName, string filter, string options);

        [DllImport(PullSdk, EntryPoint = "DeleteDeviceData")]
        private static extern int PullDeleteDeviceData(IntPtr handle, string tableName, string data, string options);

        /// <summary>Setting another device drops the connection to the one before.</summary>
        public Machines DevInfo
        {
            get { return m_devInfo; }
            // Setting even the same device disconnects it; the next data call reconnects.
            set
            {
                if (m_handle != IntPtr.Zero)
                {
                    PullDisconnect(m_handle);
                    m_handle = IntPtr.Zero;
                }
                m_devInfo = value;
            }
        }

        public int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fields, string filter, string options)
        {
            // Taking the lock before Open makes connecting and calling one unit, so two threads
            // sharing a token can neither connect twice nor call at once.
            lock (Token)
            {
                return Open() ? PullGetDeviceData(m_handle, ref buffer, bufferSize, tableName, fields, filter, options) : NotSent;
            }
        }

        public int SetDeviceData(string tableName, string data, string options)
        {
            lock (Token)
            {
                return Open() ? PullSetDeviceData(m_handle, tableName, data, options) : NotSent;
            }
        }

        public int DeleteDeviceData(string tableName, string data, string options)
        {
            lock (Token)
            {
                return Open() ? PullDeleteDeviceData(m_handle, tableName, data, options) : NotSent;
            }
        }

        public int GetDeviceDataCount(string tableName, string filter, string options)
        {
            lock (Token)
            {
                return Open() ? PullGetDeviceDataCount(m_handle, tableName, filter, options) : NotSent;
            }
        }

        /// <summary>A serial device's port token, else this server.</summary>
        private object Token
        {
            // The object cast lets the conditional choose between a ComToken and this server.
            // Devices on one serial port share a single lock, while a TCP device locks only
            // itself.
            get { return m_devInfo.ConnectType == 0 ? (object)ComTokenManager.GetComToken(m_devInfo.SerialPort) : this; }
        }

        private bool Open()
        {
            if (m_handle == IntPtr.Zero)
            {
                // For example, ConnectType 0, SerialPort 3, Baudrate 38400 and MachineNumber 1
                // give
                // "protocol=RS485,port=COM3,baudrate=38400bps,deviceid=1,timeout=2000,passwd="
                // followed by CommPassword. Any other ConnectType connects by IP and Port over
                // TCP.
                string parameters = m_devInfo.ConnectType == 0
                    ? string.Format("protocol=RS485,port=COM{0},baudrate={1}bps,deviceid={2},timeout=2000,passwd={3}",
                        m_devInfo.SerialPort, m_devInfo.Baudrate, m_devInfo.MachineNumber, m_devInfo.CommPassword)
                    : string.Format("protocol=TCP,ipaddress={0},port={1},timeout=2000,passwd={2}",
                        m_devInfo.IP, m_devInfo.Port, m_devInfo.CommPassword);
                m_handle = PullConnect(parameters);
            }
            // Returns false while the device cannot be reached, and callers then return NotSent
            // without calling the SDK.
            return m_handle != IntPtr.Zero;
        }
    }
}
