using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// A record of user.dat on a colour-screen (TFT) device: 72 bytes, packed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct User_TFT
    {
        public ushort PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Name;
        public uint CardNo;
        public byte Group;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ushort[] TimeZones;
        /// <summary>The PIN the person enters (the badge number).</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PIN2;
    }

    /// <summary>
    /// A record of user.dat on a black-and-white device: 27 bytes, packed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct UserBW
    {
        public ushort PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string Password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Name;
        public uint CardNo;
        public byte Group;
        /// <summary>Time zone ids packed into bits 0-5, 6-11 and 12-15.</summary>
        public ushort TimeZones;
        /// <summary>The PIN the person enters (the badge number).</summary>
        public uint PIN2;
    }
}
