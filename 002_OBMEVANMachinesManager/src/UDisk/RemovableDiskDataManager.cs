using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using OBMEVAN.Utils;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// The removable drives a U-disk import reads from, and text files written for a U-disk.
    /// </summary>
    public static class RemovableDiskDataManager
    {
        public enum DiskDataType
        {
            FingerVein
        }

        /// <summary>The drives of type Removable that are ready.</summary>
        public static List<DriveInfo> GetRemovableDiskList()
        {
            List<DriveInfo> list = new List<DriveInfo>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                    list.Add(drive);
            }
            return list;
        }

        /// <summary>
        /// Writes the rows to biotemplate.dat in dir, one line of tab-separated Column=Value pairs
        /// each (empty cells left out), in the system code page. Returns the row count, or -1 when
        /// the file cannot be written.
        /// </summary>
        public static int ExportData(DiskDataType dataType, DataTable dt, DirectoryInfo dir)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow row in dt.Rows)
                {
                    List<string> pairs = new List<string>();
                    foreach (DataColumn column in dt.Columns)
                    {
                        if (row[column] != DBNull.Value)
                            pairs.Add(column.ColumnName + "=" + row[column]);
                    }
                    sb.Append(string.Join("\t", pairs)).Append("\r\n");
                }
                File.WriteAllText(Path.Combine(dir.FullName, "biotemplate.dat"), sb.ToString(), Encoding.Default);
                return dt.Rows.Count;
            }
            catch (Exception ex)
            {
                SysLogServer.WriteLogs("ExportData " + dataType + ":" + ex.Message);
                return -1;
            }
        }
    }
}
