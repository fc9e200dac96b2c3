/*
 * Reads one device table into a list of model objects. The device server comes from the
 * application's service registry, or is created and registered there, so servers built on the same
 * application share it. GetList fetches the table as text, trims the buffer with
 * DataConvert.GetDataBuffer, decodes it in pieces that end on line breaks, maps the first line's
 * column names to properties and fills one object per later line. Derived classes pick the model
 * type by overriding GetModelEvent, which GetList calls once for the header and once per row.
 */
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using System.Collections.Generic;
using System.Reflection;
using System;
using OBMEVAN.Utils;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager
{
    public class BaseServer
    {
        protected IDeviceServer m_devServer = null;
        protected IApplication m_application = null;
        public virtual IApplication Application
        {
            get { return m_application; }
            set { m_application = value; }
        }
        /// <summary>
        /// An application without the service gets a new DevServer registered in it; a registered
        /// object that is not an IDeviceServer leaves m_devServer null, as does a null application.
        /// </summary>
        public BaseServer(IApplication  ia)
        {
            m_application = ia;
            if (this.m_application != null)
            {
                object obj = this.m_application.GetService(typeof(IDeviceServer));
                if (obj != null)
                {
                    this.m_devServer = obj as IDeviceServer;
                    return;
                }
                DevServer server = new DevServer();
                this.Application.AddService(typeof(IDeviceServer), server);
                this.m_devServer = server;
            }
        }
        /// <summary>
        /// Returns null when the device call gives a negative code, which stays in ret, or when any
        /// step throws; otherwise returns the list, empty if no row gave an object.
        /// </summary>
        public List<object> GetList(string filter, string options, string tableName, ref int ret)
        {
            List<object> list = new List<object>();
            byte[] buffer = null;
            try
            {
                System.Text.Encoding encoding = (System.Text.Encoding.Default);
                // UTF-8 is used only for the user table when CompatOldFirmware is "0" and language
                // is "86"; all other cases decode with Encoding.Default.
                if ("0" == m_devServer.DevInfo.CompatOldFirmware && "86" == m_devServer.DevInfo.language
                    && (tableName != null && "user" == tableName.ToLower()))
                {
                     encoding = System.Text.Encoding.UTF8;
                }

                ret = 0;

                int MaxBufferSize = 1024 * 1024 * 80;
                buffer = new byte[MaxBufferSize];
                string fields = "*";
                ret = m_devServer.GetDeviceData(ref buffer[0], MaxBufferSize, tableName, fields, filter, options);
                if (ret >= 0)
                {
                    int Index = 0;
                    int length = -1;
                    string line = null;
                    string strHeader = null;
                    bool firstRow = true;
                    Dictionary<PropertyInfo, int> dicPI = new Dictionary<PropertyInfo, int>();
                    // Drops the unused tail so decoding stops at the data: ssrface7 is cut after
                    // its last CR or LF, other tables at the first run of six zero bytes.
                    buffer = DataConvert.GetDataBuffer(buffer, tableName.ToLower() == "ssrface7");

                    int charLen = 100000;
                    do
                    {
                        line = "";
                        length = -1;
                        if ((buffer.Length - Index) > charLen)
                        {
                            // A piece runs from Index to the first CR or LF at least 100,000 bytes
                            // on; e.g. Index 0 with a break at 100,042 decodes bytes 0 to 100,041,
                            // so no row is split between pieces.
                            for (int i = Index + charLen; i < buffer.Length; i++)
                            {
                                if (buffer[i] == 0x0A || buffer[i] == 0x0D)
                                {
                                    length = i;
                                    line = encoding.GetString(buffer, Index, length - Index);
                                    // The next piece starts on the break itself, which the Split
                                    // below drops as an empty entry.
                                    Index = length;
                                    break;
                                }
                            }
                            if (length < 0)
                            {
                                line = encoding.GetString(buffer, Index, buffer.Length - Index);
                                Index = buffer.Length;
                            }
                        }
                        else
                        {
                            line = encoding.GetString(buffer, Index, buffer.Length - Index);
                            Index = buffer.Length;
                        }

                        if (!string.IsNullOrEmpty(line))
                        {
                            int j = 0;
                            string[] Datavalue = line.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Only the first non-empty piece holds the header line; later pieces
                            // start their rows at index 0.
                            if (firstRow)
                            {
                                strHeader = Datavalue[0];
                                AnalyzeModelBuffer(GetModelEvent(), strHeader, out dicPI);
                                j = 1;
                            }
                            // The header map is reused for every row when at least one column name
                            // matched a property; a row with fewer cells than a mapped index
                            // throws, and the whole read then returns null.
                            if (Datavalue != null && Datavalue.Length > j && dicPI != null && dicPI.Count > 0)
                            {
                                for (; j < Datavalue.Length; j++)
                                {
                                    object info = GetModelEvent();
                                    if (info != null)
                                    {
                                        string[] dValues = Datavalue[j].Split(',');
                                        if (dValues != null && dValues.Length > 0)
                                        {
                                            foreach (KeyValuePair<PropertyInfo, int> item in dicPI)
                                            {
                                                DataConvert.SetKValue(info, dValues[item.Value], item.Key);
                                            }
                                            
                                            list.Add(info);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no matched column, each row goes through
                                // DataConvert.InitModel, which sets nothing unless row and header
                                // have the same number of comma-separated cells.
                                while (j < Datavalue.Length)
                                {
                                    object info = GetModelEvent();
                                    if (info != null)
                                    {
                                        DataConvert.InitModel(info, strHeader, Datavalue[j]);
                                        list.Add(info);
                                    }
                                    j++;
                                }
                            }
                            firstRow = false;
                        }
                    }while (Index < buffer.Length);
                    return list;
                }
            }
            catch 
            {
            }
            finally
            {
                buffer = null;
            }
            return null;
        }
        

        private void AnalyzeModelBuffer(object model, string ColumNames, out Dictionary<PropertyInfo, int> list)
        {
            list = new Dictionary<PropertyInfo, int>();
            if (model == null)
                return;
            Type type = model.GetType();
            PropertyInfo[] pis = type.GetProperties();
            if (pis == null || pis.Length <= 0)
                return;

            // Empty names are removed before positions are counted, so a position counts only
            // non-empty names, and a name used twice keeps its first position.
            string[] ColumArr = ColumNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (ColumArr == null || ColumArr.Length <= 0)
                return;
            for (int i = 0; i < ColumArr.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(ColumArr[i]))
                    continue;
                foreach (PropertyInfo pi in pis)
                {
                    if (pi.Name.ToLower() != ColumArr[i].ToLower())
                        continue;
                    if (list.ContainsKey(pi))
                        continue;
                    list.Add(pi, i);
                }
            }
        }

        /// <summary>
        /// Derived classes return a new model per call; the base returns null, for which GetList
        /// builds no map and adds no rows.
        /// </summary>
        public virtual object GetModelEvent()
        {
            return null;
        }
    }
}
