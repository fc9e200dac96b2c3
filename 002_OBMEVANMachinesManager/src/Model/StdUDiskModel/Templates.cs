using System;
using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// A record of template.dat (fingerprint algorithm 9.0): 608 bytes, packed. Size is the
    /// template's length; setting Template pads it with zeros to the field
    /// (or cuts it there).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Template9
    {
        public ushort Size;
        public ushort PIN;
        /// <summary>Finger 0-9 in the low four bits; 0x10 marks a duress finger.</summary>
        public byte FingerID;
        public byte Valid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 602)]
        private byte[] template;

        public byte[] Template
        {
            get { return template; }
            set
            {
                template = new byte[602];
                Size = (ushort)Math.Min(value.Length, template.Length);
                Array.Copy(value, template, Size);
            }
        }
    }

    /// <summary>
    /// A record of template.fp10.1 (fingerprint algorithm 10.0), as long as its template:
    /// Size (2 bytes, the record's length), PIN (2), FingerID (1), Valid (1), then the template.
    /// </summary>
    public class Template10
    {
        public ushort PIN;
        public byte FingerID;
        public byte Valid;
        public byte[] Template;

        public Template10()
        {
        }

        /// <summary>Reads one whole record.</summary>
        public Template10(byte[] data)
        {
            PIN = BitConverter.ToUInt16(data, 2);
            FingerID = data[4];
            Valid = data[5];
            Template = new byte[data.Length - 6];
            Array.Copy(data, 6, Template, 0, Template.Length);
        }

        public int Size
        {
            get { return 6 + Template.Length; }
        }

        public byte[] ToByteArray()
        {
            byte[] data = new byte[Size];
            BitConverter.GetBytes((ushort)Size).CopyTo(data, 0);
            BitConverter.GetBytes(PIN).CopyTo(data, 2);
            data[4] = FingerID;
            data[5] = Valid;
            Template.CopyTo(data, 6);
            return data;
        }
    }

    /// <summary>
    /// A record of veintemplate: 1057 bytes, packed. Setting Template pads it with zeros to the
    /// field (or cuts it there).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FingerVein
    {
        public uint UserID;
        /// <summary>The PIN the person enters, zero-padded to 24 bytes.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] PIN2;
        public byte FingerID;
        public byte fvIndex;
        public byte Valid;
        public ushort Size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        private byte[] template;

        public byte[] Template
        {
            get { return template; }
            set
            {
                template = new byte[1024];
                Array.Copy(value, template, Math.Min(value.Length, template.Length));
            }
        }
    }

    /// <summary>
    /// A record of ssrface.dat: 2064 bytes, packed. Size is the face data's length; setting Face
    /// pads it with zeros to the field (or cuts it there).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FaceTemp
    {
        public const int FaceSize = 2048;
        public ushort Size;
        public ushort PIN;
        public byte FaceID;
        public byte Valid;
        public ushort Reserve;
        public uint ActiveTime;
        public uint VfCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = FaceSize)]
        private byte[] face;

        public byte[] Face
        {
            get { return face; }
            set
            {
                face = new byte[FaceSize];
                Size = (ushort)Math.Min(value.Length, FaceSize);
                Array.Copy(value, face, Size);
            }
        }
    }
}
