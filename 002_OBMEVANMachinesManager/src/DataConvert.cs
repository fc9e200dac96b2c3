/*
 * Converts raw device data and text into model objects. GetDataBuffer trims the unused tail of a
 * device read buffer; SetKValue parses one text value into a property according to the property's
 * type; the two InitModel overloads find properties by case-insensitive name, one from a
 * comma-separated header and row, the other from Name=value pairs, and pass each match to
 * SetKValue. Parse failures in SetKValue are caught: the property is either left unchanged or
 * given a fixed enum default.
 */
using System;
using OBMEVAN.Utils;
using System.Reflection;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
    public class DataConvert
    {
        /// <summary>
        /// 删除字节流中多余的0
        /// </summary>
        /// <param name="buffer">需要处理的字节流</param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public static byte[] GetDataBuffer(byte[] buffer, bool Reverse = false, string splitChar = "\r\n")
        {
            // Null or empty buffers come back as given.
            if (buffer != null && buffer.Length > 0)
            {
                int Num = 0;
                // Forward mode cuts at the first run of six zero bytes. Example: non-zero bytes 0
                // to 9 followed by zeros give Num 6 at i = 15, so num_size = 15 + 1 - 6 = 10 and
                // bytes 0 to 9 are returned. A non-zero byte resets Num, and a buffer with no run
                // of six is returned whole.
                if (!Reverse)
                {
                    for (int i = 0; i < buffer.Length; i++)
                    {
                        if (buffer[i] == 0)
                        {
                            ++Num;
                            if (Num > 5)
                            {
                                int num_size = i + 1 - Num;
                                byte[] pdata = new byte[num_size];
                                Array.Copy(buffer, 0, pdata, 0, num_size);
                                buffer = null;
                                return pdata;
                            }
                        }
                        else
                        {
                            Num = 0;
                        }
                    }
                }
                else
                {
                    // Reverse mode scans from the end for the last byte equal to any character of
                    // splitChar and keeps everything up to and including it; e.g. a buffer ending
                    // in "\n" and then zeros keeps all bytes through that "\n". A null or empty
                    // splitChar searches for a zero byte instead, and with no match the buffer is
                    // returned unchanged.
                    bool Exit = false;
                    char[] splitChars;
                    if (splitChar != null&&splitChar.Length>0)
                        splitChars = splitChar.ToCharArray();
                    else
                        splitChars = new char[1];
                    for (int i = buffer.Length - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < splitChars.Length; j++)
                        {
                            //最后一个结束字符
                            if (buffer[i] == splitChars[j])
                            {
                                byte[] pdata = new byte[i + 1];
                                Array.Copy(buffer, pdata, pdata.Length);
                                buffer = pdata;
                                Exit = true;
                                break;
                            }
                        }
                        if (Exit)
                            break;
                    }
                }
            }
            return buffer;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void SetKValue(object info, string pvalue, System.Reflection.PropertyInfo pi)
        {
            // The property's exact type picks the branch, so a type not listed here, nullable ones
            // included, is left unset. A failed int or DateTime parse leaves the property as it
            // was, while a failed enum parse stores the default named in its catch.
            if (pi.PropertyType == typeof(System.Int32))
            {
                try
                {
                    int _num = int.Parse(pvalue);
                    pi.SetValue(info, _num, null);
                }
                catch
                {
                }
            }
            else if (pi.PropertyType == typeof(System.String))
            {
                // Strings are stored as given, including the empty string.
                pi.SetValue(info, pvalue, null);
            }
            else if (pi.PropertyType == typeof(System.DateTime))
            {
                try
                {
                    // DateTime.Parse follows the current culture, so the same text can parse
                    // differently or fail under other regional settings.
                    DateTime timer = System.DateTime.Parse(pvalue);
                    pi.SetValue(info, timer, null);
                }
                catch
                {
                }
            }
            else if (pi.PropertyType == typeof(EventType))
            {
                try
                {
                    // Enum.Parse accepts a member name or a numeric string and is case-sensitive;
                    // an empty string throws, so an empty value stores the default.
                    EventType value = (EventType)EventType.Parse(typeof(EventType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, EventType.NULL, null);
                }
            }
            else if (pi.PropertyType == typeof(FingerType))
            {
                try
                {
                    FingerType value = (FingerType)FingerType.Parse(typeof(FingerType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, FingerType.NoUsed, null);
                }
            }
            else if (pi.PropertyType == typeof(HolidayType))
            {
                try
                {
                    HolidayType value = (HolidayType)HolidayType.Parse(typeof(HolidayType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, HolidayType.Day, null);
                }
            }
            else if (pi.PropertyType == typeof(InAddrType))
            {
                try
                {
                    InAddrType value = (InAddrType)InAddrType.Parse(typeof(InAddrType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, InAddrType.Door, null);
                }
            }
            else if (pi.PropertyType == typeof(LoopType))
            {
                try
                {
                    LoopType value = (LoopType)LoopType.Parse(typeof(LoopType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, LoopType.Cycle, null);
                }
            }
            else if (pi.PropertyType == typeof(OutAddrType))
            {
                try
                {
                    OutAddrType value = (OutAddrType)OutAddrType.Parse(typeof(OutAddrType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, OutAddrType.Lock, null);
                }
            }
            else if (pi.PropertyType == typeof(OutType))
            {
                try
                {
                    OutType value = (OutType)OutType.Parse(typeof(OutType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, OutType.AlarmDevice, null);
                }
            }
            else if (pi.PropertyType == typeof(ValidType))
            {
                try
                {
                    ValidType value = (ValidType)ValidType.Parse(typeof(ValidType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, ValidType.Valid, null);
                }
            }
            else if (pi.PropertyType == typeof(VerifiedType))
            {
                try
                {
                    VerifiedType value = (VerifiedType)VerifiedType.Parse(typeof(VerifiedType), pvalue);
                    pi.SetValue(info, value, null);
                }
                catch
                {
                    pi.SetValue(info, VerifiedType.NoUsed, null);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void InitModel(object model, string columns, string data)
        {
            // Cells are matched to columns by position, and nothing is set unless row and header
            // split into the same number of comma-separated cells; e.g. header "Pin,Name" with row
            // "5,,x" gives 3 cells against 2 columns and sets nothing. Empty cells are skipped,
            // leaving the property unchanged, and only the first property whose name matches
            // ignoring case is set.
            if (model != null)
            {
                System.Type _type = model.GetType();
                PropertyInfo[] pi = _type.GetProperties();
                if (pi != null && pi.Length > 0)
                {
                    string[] _data = data.Split(',');
                    string[] _columns = columns.Split(',');
                    if (_data != null && _data.Length > 0 && _columns != null && _columns.Length == _data.Length)
                    {
                        for (int i = 0; i < _columns.Length; i++)
                        {
                            if (string.IsNullOrEmpty(_data[i])) continue;
                            foreach (System.Reflection.PropertyInfo p in pi)
                            {
                                if (p.Name.ToLower() == _columns[i].ToLower())
                                {
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(_data[i]))
                                        {
                                            SetKValue(model, _data[i], p);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public static void InitModel(object model, string data)
        {
            // Splits on both ',' and tab, so a value containing either is cut there. Each piece
            // must be exactly Name=value with a non-empty value; a value that itself contains '='
            // splits into more parts and is skipped. Example: "~Pin=5\tName=null" sets Pin from
            // "5" and passes an empty string for Name.
            if (model != null)
            {
                System.Type _type = model.GetType();
                System.Reflection.PropertyInfo[] pi = _type.GetProperties();
                if (pi != null && pi.Length > 0)
                {
                    string[] _data = data.Split(",\t".ToCharArray());
                    if (_data != null && _data.Length > 0)
                    {
                        for (int i = 0; i < _data.Length; i++)
                        {
                            string[] _k_v = _data[i].Split('=');//赋值
                            if (_k_v != null && _k_v.Length == 2 && !string.IsNullOrEmpty(_k_v[1]))
                            {
                                // '~' is removed anywhere in the name before matching, so "~Pin"
                                // matches Pin.
                                _k_v[0] = _k_v[0].Replace("~", "");
                                foreach (System.Reflection.PropertyInfo p in pi)
                                {
                                    if (p.Name.ToLower() == _k_v[0].ToLower())
                                    {
                                        try
                                        {
                                            string tmp = _k_v[1];
                                            // Whitespace-only values and "null" in any case become
                                            // empty: a string property then holds "", an int or
                                            // DateTime keeps its value, and an enum gets its
                                            // default.
                                            if (string.IsNullOrWhiteSpace(tmp) || tmp.Trim().ToLower() == "null".ToLower())
                                            {
                                                tmp = string.Empty;
                                            }

                                            SetKValue(model,tmp, p);
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
