using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// Converts between fixed-size packed records and the bytes of a file holding them end to end.
    /// </summary>
    public static class StructureHelper
    {
        /// <summary>Reads every whole record in data; bytes after the last whole one are ignored.</summary>
        public static List<T> Bytes2StructList<T>(byte[] data) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            List<T> list = new List<T>();
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                for (int offset = 0; offset + size <= data.Length; offset += size)
                {
                    Marshal.Copy(data, offset, p, size);
                    list.Add((T)Marshal.PtrToStructure(p, typeof(T)));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
            return list;
        }

        public static byte[] Struct2Bytes<T>(List<T> list) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] data = new byte[size * list.Count];
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                for (int i = 0; i < list.Count; i++)
                {
                    Marshal.StructureToPtr(list[i], p, false);
                    Marshal.Copy(p, data, i * size, size);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
            return data;
        }
    }
}
