/*
 * Moves users, fingerprint, finger-vein, face and generic biometric templates, plus attendance
 * records, between the application's models and fixed-name files on a removable disk. Most import
 * methods scan the root of every drive that RemovableDiskDataManager lists and read each named
 * file whole. They decode it as a packed struct array through StructureHelper, as length-prefixed
 * records, or as tab-separated key=value text, and append every drive's results to one list whose
 * count they return. Export methods run the reverse mapping into the given directory and overwrite
 * the target file through WriteData2File, except the vein template export, which hands a DataTable
 * to RemovableDiskDataManager.ExportData. The TFT flag and FpVersion select the record layout and
 * file name, so import and export must agree on them for a file to round-trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdUDiskModel;
using System.Data;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.IDAL.UDisk;
using OBMEVAN.Utils;
using StdUDiskModel = OBMEVAN.Data.Model.StdUDiskModel;
using FaceTemp = OBMEVAN.Data.Model.FaceTemp;
using FingerVein = OBMEVAN.Data.Model.FingerVein;
namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// Holds no fields, so every method works only on its arguments and the disk files. Six of the
    /// export members (authorizations, time zones, holidays, first card, multi-card and in/out
    /// points) only throw NotSupportedException.
    /// </summary>
    public class StdUDiskDal : IUDataManager
    {
        /// <summary>
        /// Creates the empty data files that a later export fills, or cuts existing ones to zero
        /// length, choosing the fingerprint files by Machine.FpVersion. With version 10,
        /// template.dat is skipped; with any other version, both fp10 files are skipped. user.dat,
        /// ssrface.dat and biotemplate.dat are made in either case. It returns true whenever no
        /// file operation throws.
        /// </summary>
        public bool InitializeFiles(DirectoryInfo dir, Machines Machine)
        {
            string[] sFilename = new string[] {"user.dat", "template.dat", "template.fp10", "template.fp10.1", "ssrface.dat", "biotemplate.dat" };
            FileStream fs;
            string sFullFileName;
            for (int i = 0; i < sFilename.Length; i++)
            {
                // Adds a backslash only when the path lacks one, because a drive root such as E:\
                // already ends with it. The same join is used throughout the file.
                sFullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + sFilename[i];
                if (Machine.FpVersion == 10)
                {
                    if (sFilename[i] == "template.dat")
                    {
                        continue;
                    }
                }
                else
                {
                    if (sFilename[i] == "template.fp10" || sFilename[i] == "template.fp10.1")
                    {
                        continue;
                    }
                }
                // FileMode.Create makes the file or truncates an existing one, and closing it at
                // once leaves it empty. Any copy left by an earlier export is therefore wiped.
                fs = new FileStream(sFullFileName, FileMode.Create, FileAccess.Write);
                fs.Close();
                fs = null;
            }
            return true;
        }
        #region 导入指静脉，生物模板，人脸数据
        /// <summary>
        /// Reads user.dat from the root of every listed removable drive and appends each file's
        /// users to one list. Two drives carrying user.dat give both sets, duplicates included.
        /// Drives without the file are skipped, and the return value is the combined count.
        /// </summary>
        public int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false)//导入用户信息的文件与指纹文件的读取方法不一样
        {
            lstUserInfo = new List<UserInfo>();
            byte[] data;
            string sFullFileName;
            FileStream fs;
            DirectoryInfo dir;
            UserInfo mUserInfo;
            List<DriveInfo> diskDrives = RemovableDiskDataManager.GetRemovableDiskList();
            for (int i = 0; i < diskDrives.Count; i++)
            {
                dir = diskDrives[i].RootDirectory;
                sFullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat";
                if (!File.Exists(sFullFileName))
                {
                    continue;
                }
                // The whole file is loaded into one array before StructureHelper cuts it into
                // fixed-size records.
                fs = new FileStream(sFullFileName, FileMode.Open, FileAccess.Read);//文件流读取到内存
                data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                fs.Close();
                fs = null;
                // The caller's IsTFT flag decides the record layout. ExportUserInfo chooses the
                // same layout from Machine.IsTFTMachine, so the two must agree for a file to read
                // back correctly.
                if (IsTFT)
                {
                    List<User_TFT> lstUserTFT = StructureHelper.Bytes2StructList<User_TFT>(data);//从内存流中读取
                    for (int j = 0; j < lstUserTFT.Count; j++)
                    {
                        mUserInfo = new UserInfo();
                        mUserInfo.UserId = (int)lstUserTFT[j].PIN;
                        // A card number of zero is read as no card and becomes an empty string.
                        // This mirrors the export, which leaves CardNo at its default when the
                        // string is empty.
                        mUserInfo.CardNo = (lstUserTFT[j].CardNo == 0 ? "" : lstUserTFT[j].CardNo.ToString());
                        mUserInfo.MorecardGroupId = (int)lstUserTFT[j].Group;
                        mUserInfo.Name = lstUserTFT[j].Name;
                        mUserInfo.PassWord = lstUserTFT[j].Password;
                        // The TFT record keeps PIN2 as text. When it is empty or "0", the badge
                        // number falls back to the numeric PIN; for example, PIN 12 with PIN2 "0"
                        // gives badge "12".
                        mUserInfo.BadgeNumber = (string.IsNullOrEmpty(lstUserTFT[j].PIN2) || lstUserTFT[j].PIN2 == "0" ? lstUserTFT[j].PIN.ToString() : lstUserTFT[j].PIN2);
                        // Unlike the black-and-white branch, the raw privilege byte is kept
                        // without remapping.
                        mUserInfo.Privilege = (int)lstUserTFT[j].Privilege;
                        mUserInfo.TimeZones = lstUserTFT[j].TimeZones.ToString();
                        lstUserInfo.Add(mUserInfo);
                    }
                }
                else
                {
                    List<UserBW> lstUserBW = StructureHelper.Bytes2StructList<UserBW>(data);
                    for (int j = 0; j < lstUserBW.Count; j++)
                    {
                        mUserInfo = new UserInfo();
                        mUserInfo.UserId = (int)lstUserBW[j].PIN;
                        mUserInfo.CardNo = (lstUserBW[j].CardNo == 0 ? "" : lstUserBW[j].CardNo.ToString());
                        mUserInfo.MorecardGroupId = (int)lstUserBW[j].Group;
                        mUserInfo.Name = lstUserBW[j].Name;
                        mUserInfo.PassWord = lstUserBW[j].Password;
                        // Here PIN2 is numeric, so a zero test replaces the string test. PIN 7
                        // with PIN2 0 gives "7", while PIN2 1001 gives "1001".
                        mUserInfo.BadgeNumber = (lstUserBW[j].PIN2 == 0 ? lstUserBW[j].PIN : lstUserBW[j].PIN2).ToString();
                        // Only 0, 3 and 14 are mapped, and 3 and 14 both become 3. Any other value
                        // leaves Privilege at whatever a new UserInfo holds.
                        switch (lstUserBW[j].Privilege)
                        {
                            case 0://收银员
                                mUserInfo.Privilege = 0;
                                break;
                            case 3:
                            case 14://登记员
                                mUserInfo.Privilege = 3;
                                break;
                            default:
                                break;
                        }
                        mUserInfo.TimeZones = lstUserBW[j].TimeZones.ToString();
                        lstUserInfo.Add(mUserInfo);
                    }
                }
            }
            return lstUserInfo.Count;
        }
        /// <summary>
        /// 导入指纹文件
        /// </summary>
        /// <param name="FpVersion">指纹算法版本，9.0 or 10.0 </param>
        public int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate)
        {
            // Reads template.fp10.1 when FpVersion is 10 and template.dat otherwise, from every
            // removable drive root. It fills TEMPLATE4 or TEMPLATE3 accordingly and returns the
            // total template count across drives.
            lstTemplate = new List<Template>();
            int iIndex, iLen;
            string sFullFileName;
            byte[] data, tmp_data, templatedata;
            FileStream fs;
            Template10 template10;
            Template item;
            DirectoryInfo dir;
            int length;
            List<DriveInfo> diskDrives = RemovableDiskDataManager.GetRemovableDiskList();
            for (int i = 0; i < diskDrives.Count; i++)
            {
                dir = diskDrives[i].RootDirectory;
                sFullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + (FpVersion == 10 ? "template.fp10.1" : "template.dat");
                if (!File.Exists(sFullFileName))
                {
                    continue;
                }
                fs = new FileStream(sFullFileName, FileMode.Open, FileAccess.Read);
                data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                fs.Close();
                fs = null;
                if (FpVersion == 10)//ZK10.0算法的指纹数据
                {
                    iIndex = 0;
                    // Each version-10 record begins with a 16-bit length that counts the whole
                    // record, including those two bytes. The loop copies that many bytes, hands
                    // them to Template10 and steps forward by the same amount. For example, in a
                    // 10-byte file whose first two bytes read 6, one record comes from bytes 0 to
                    // 5 and the next length is read at offset 6.
                    while (iIndex < data.Length)
                    {
                        // Fewer than two remaining bytes cannot hold a length, so trailing bytes
                        // end the scan instead of throwing.
                        if (data.Length - iIndex < sizeof(ushort))
                        {
                            break;
                        }
                        iLen = BitConverter.ToUInt16(data, iIndex);
                        // A length of 0 would never advance the index, a length of 1 is shorter
                        // than its own header, and a length longer than the bytes left would run
                        // past the array. Any of these stops parsing and keeps the records already
                        // read.
                        if (iLen < sizeof(ushort) || iLen > data.Length - iIndex)
                        {
                            break;
                        }
                        templatedata = new byte[iLen];
                        Array.Copy(data, iIndex, templatedata, 0, iLen);
                        template10 = new Template10(templatedata);
                        iIndex += iLen;
                        item = new Template();
                        // Only the low four bits form the finger index. The export sets 0x10 in
                        // the same byte when Flag is 3, and this mask drops it, so that bit is not
                        // carried back on import.
                        item.FINGERID = (template10.FingerID & 0xF);
                        item.USERID = (int)template10.PIN;
                        item.TEMPLATE4 = template10.Template;
                        item.Valid = (int)template10.Valid;
                        // Valid is copied into both Valid and Flag; Flag is what ExportFingerPrint
                        // writes back as the record's valid byte.
                        item.Flag = (short)template10.Valid;
                        lstTemplate.Add(item);
                    }
                }
                else//ZK9.0算法的指纹数据
                {
                    // Version-9 files are a plain array of fixed-size Template9 records with no
                    // length prefix.
                    List<Template9> lstTemplate9 = StructureHelper.Bytes2StructList<Template9>(data);
                    for (int j = 0; j < lstTemplate9.Count; j++)
                    {
                        item = new Template();
                        Boolean bFill = true;
                        // Tests the last six bytes of the stored size, indices Size-1 down to
                        // Size-6. If all six are zero, they are treated as padding and dropped.
                        // For Size 100 it checks indices 99 to 94; when all are zero the copied
                        // template is 94 bytes, otherwise all 100.
                        for (iIndex = (int)(lstTemplate9[j].Size - 1); iIndex > lstTemplate9[j].Size - 7; iIndex--)
                        {
                            if (lstTemplate9[j].Template[iIndex] != 0)
                            {
                                bFill = false;
                                break;
                            }
                        }
                        length = bFill ? (int)lstTemplate9[j].Size - 6 : (int)lstTemplate9[j].Size;
                        tmp_data = new byte[length];
                        // Copies from the start of the record's template buffer, so only trailing
                        // bytes are ever cut.
                        Array.Copy(lstTemplate9[j].Template, tmp_data, tmp_data.Length);
                        item.FINGERID = (lstTemplate9[j].FingerID & 0xF);
                        item.USERID = (int)lstTemplate9[j].PIN;
                        item.TEMPLATE3 = tmp_data;
                        item.Valid = (int)lstTemplate9[j].Valid;
                        item.Flag = (short)lstTemplate9[j].Valid;
                        lstTemplate.Add(item);
                    }
                }
            }
            return lstTemplate.Count;
        }
        /// <summary>
        /// 读取指静脉数据
        /// </summary>
        public int ImportFingerVein(out List<FingerVein> lstFingerVein)
        {
            // Reads the file named veintemplate, which has no extension, from every removable
            // drive root and returns the total vein template count.
            lstFingerVein = new List<FingerVein>();
            string sFullFileName;
            byte[] data;
            FileStream fs;
            FingerVein item;
            DirectoryInfo dir;
            List<DriveInfo> diskDrives = RemovableDiskDataManager.GetRemovableDiskList();
            for (int i = 0; i < diskDrives.Count; i++)
            {
                dir = diskDrives[i].RootDirectory;
                sFullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "veintemplate";
                if (!File.Exists(sFullFileName))
                {
                    continue;
                }
                fs = new FileStream(sFullFileName, FileMode.Open, FileAccess.Read);
                data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                fs.Close();
                fs = null;
                List<StdUDiskModel.FingerVein> lstFV = StructureHelper.Bytes2StructList<StdUDiskModel.FingerVein>(data);
                for (int j = 0; j < lstFV.Count; j++)
                {
                    item = new FingerVein();
                    item.UserID = (int)lstFV[j].UserID;
                    // PIN2 is a fixed byte field padded with NULs on export. Decoding it with the
                    // system default code page and removing every NUL gives back the text; for
                    // example, "123" followed by 21 NULs becomes "123".
                    item.Pin = (Encoding.Default.GetString(lstFV[j].PIN2).TrimEnd().Replace("\0", ""));
                    item.FingerID = (int)lstFV[j].FingerID;
                    item.Size = (int)lstFV[j].Size;
                    item.Fv_ID_Index = lstFV[j].fvIndex;
                    item.Template = lstFV[j].Template;
                    lstFingerVein.Add(item);
                }
            }
            return lstFingerVein.Count;
        }
        /// <summary>
        /// 导入生物模板
        /// </summary>
        /// <param name="bioTemplateType">生物模板类型</param>
        /// <param name="lstBioTemplate">加载的模板</param>
        /// <returns>返回导入的指模数量，如果没有模板或者导入失败则返回0</returns>
        public int ImportBioTemplate(BioTemplateType bioTemplateType, out List<BioTemplate> lstBioTemplate)
        {
            // Parses biotemplate.dat from every removable drive root, one template per line as
            // tab-separated key=value pairs. Any exception drops everything already read,
            // including results from earlier drives.
            lstBioTemplate = new List<BioTemplate>();
            // Declared outside the try so that the catch can close a reader left open by a failing
            // line.
            StreamReader sr = null;
            try
            {
                string sFullFileName;
                BioTemplate item;
                DirectoryInfo dir;
                List<DriveInfo> diskDrives = RemovableDiskDataManager.GetRemovableDiskList();
                for (int i = 0; i < diskDrives.Count; i++)
                {
                    dir = diskDrives[i].RootDirectory;
                    sFullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "biotemplate.dat";
                    if (!File.Exists(sFullFileName))
                    {
                        continue;
                    }
                    sr = new StreamReader(sFullFileName, Encoding.Default);
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            item = new BioTemplate();
                            // Splitting on tab, CR and LF with empty entries removed tolerates
                            // doubled tabs and stray line endings inside a line.
                            string[] strArray = line.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            string[] kvp;
                            foreach (string str in strArray)
                            {
                                kvp = str.Split('=');
                                if ((kvp != null) && (kvp.Length >= 2))
                                {
                                    // Keys are matched case-insensitively, so Pin, PIN and pin all
                                    // set the badge number. Unknown keys are ignored, and for most
                                    // keys a repeated key overwrites the earlier value.
                                    switch (kvp[0].ToLower())
                                    {
                                        case "pin":
                                            item.BadgeNumber = kvp[1];
                                            break;
                                        case "no":
                                            // Convert.ToInt32 throws on non-numeric text, which
                                            // sends control to the catch and empties the whole
                                            // result.
                                            item.TemplateNO = Convert.ToInt32(kvp[1]);
                                            break;
                                        case "index":
                                            item.TemplateNOIndex = Convert.ToInt32(kvp[1]);
                                            break;
                                        case "valid":
                                            item.ValidFlag = kvp[1];
                                            break;
                                        case "duress":
                                            item.IsDuress = kvp[1];
                                            break;
                                        case "type":
                                            item.BioType = Convert.ToInt32(kvp[1]);
                                            break;
                                        // MajorVer and MinorVer may arrive in either order, and
                                        // major always ends up before the dot. "MajorVer=1" then
                                        // "MinorVer=2" builds "1" and then "1.2"; the reverse
                                        // order builds "2" and then "1.2".
                                        case "majorver"://EV100,EX10使用
                                            if (string.IsNullOrWhiteSpace(item.Version))
                                            {
                                                item.Version = kvp[1];
                                            }
                                            else
                                            {
                                                item.Version = kvp[1] + "." + item.Version;
                                            }
                                            break;
                                        case "minorver"://EV100,EX10使用
                                            if (string.IsNullOrWhiteSpace(item.Version))
                                            {
                                                item.Version = kvp[1];
                                            }
                                            else
                                            {
                                                item.Version = item.Version + "." + kvp[1];
                                            }
                                            break;
                                        case "format":
                                            item.DataFormat = Convert.ToInt32(kvp[1]);
                                            break;
                                        // Splitting on '=' also cuts the Base64 padding, so each
                                        // extra piece is restored as one '='. For example,
                                        // "Tmp=QUJD==" splits into "Tmp", "QUJD", "" and "", and
                                        // is rebuilt as "QUJD==". This works because Base64 places
                                        // '=' only at its end.
                                        case "tmp"://为了防止Base64里带有"="号而join拼接
                                            item.TemplateData = kvp[1];
                                            for (int i2 = 2; i2 < kvp.Length; i2++)
                                            {
                                                item.TemplateData += "=";
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            // Lines that never set a non-blank Pin are dropped. Before a kept item
                            // is added, an unset nOldType is given 0.
                            if (item != null && !string.IsNullOrWhiteSpace(item.BadgeNumber))
                            {
                                if (item.nOldType == null)
                                {
                                    item.nOldType = 0;
                                }
                                lstBioTemplate.Add(item);
                            }
                        }
                    }
                    // Closed once per drive, because sr is reassigned for the next drive's file.
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                // A failed import gives 0 and an empty list.
                if (sr != null) sr.Close();
                lstBioTemplate.Clear();
                OBMEVAN.Utils.SysLogServer.WriteLogs("ImportBioTemplate" + ex.Message);
            }
            return lstBioTemplate.Count;
        }
        /// <summary>
        /// 读取EASE100人脸算法的数据
        /// </summary>
        public int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp)
        {
            // Reads ssrface.dat from every removable drive root as fixed-size face records and
            // returns the combined count.
            lstFaceTemp = new List<FaceTemp>();
            byte[] data;
            string sFullFileName;
            FileStream fs;
            FaceTemp item;
            DirectoryInfo dir;
            List<DriveInfo> diskDrives = RemovableDiskDataManager.GetRemovableDiskList();
            for (int i = 0; i < diskDrives.Count; i++)
            {
                dir = diskDrives[i].RootDirectory;
                sFullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat";
                if (!File.Exists(sFullFileName))
                {
                    continue;
                }
                //读文件内容到内存流
                fs = new FileStream(sFullFileName, FileMode.Open, FileAccess.Read);
                data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                fs.Close();
                fs = null;
                //解析人脸模板内存流
                List<StdUDiskModel.FaceTemp> lstFaceTemplateStd = StructureHelper.Bytes2StructList<StdUDiskModel.FaceTemp>(data);
                for (int j = 0; j < lstFaceTemplateStd.Count; j++)
                {
                    item = new FaceTemp();
                    item.ActiveTime = (int)lstFaceTemplateStd[j].ActiveTime;
                    item.FaceId = (int)lstFaceTemplateStd[j].FaceID;
                    item.Reserve = (int)lstFaceTemplateStd[j].Reserve;
                    item.Size = (int)lstFaceTemplateStd[j].Size;
                    item.Template = lstFaceTemplateStd[j].Face;
                    item.UserId = (int)lstFaceTemplateStd[j].PIN;
                    item.Valid = (int)lstFaceTemplateStd[j].Valid;
                    item.VFCOUNT = (int)lstFaceTemplateStd[j].VfCount;
                    // Every face read from this file is tagged with FaceType 1, whatever the
                    // record holds.
                    item.FaceType = (byte)(1);
                    lstFaceTemp.Add(item);
                }
            }
            return lstFaceTemp.Count;
        }
        /// <summary>
        /// 从软盘导入记录（AttLog.dat）
        /// </summary>
        public int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, Machines Machine)
        {
            // Unlike the other imports, this reads only the given file rather than every drive,
            // and parses it as text lines of tab-separated fields.
            lstTransaction = new List<ObjTransAction>();
            int state, iInOutMode, iVerifiedMode;
            string sResultContent;
            FileStream fs;
            StreamReader sr;
            string[] strsFields;
            ObjTransAction item;
            // The FileStream is handed to the StreamReader, and closing the reader also closes the
            // stream.
            fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
            sr = new StreamReader(fs);
            sResultContent = sr.ReadToEnd();
            sr.Close();
            // Splitting on both CR and LF with empty entries removed treats CRLF, LF and blank
            // lines alike.
            foreach (string s in sResultContent.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                strsFields = s.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Lines with fewer than six fields are skipped. Of the remaining lines, only
                // fields 0, 1, 3 and 4 are used; field 2 is ignored.
                if (strsFields.Length >= 6)
                {
                    item = new ObjTransAction();
                    item.Pin = strsFields[0].Trim();
                    item.Time_second = strsFields[1].Trim();
                    item.InOutState = strsFields[3].Trim();
                    // If the verify field is not a number, TryParse leaves 0, which the branches
                    // below then map like a real 0.
                    int.TryParse(strsFields[4].Trim(), out iVerifiedMode);
                    // When UserExtFmt is above zero, a value from 0 to 20 is cast straight to
                    // VerifiedType and anything outside that range becomes 0. Otherwise only 0, 1
                    // and 2 are recognized and other values map to Unkhow. A verify value of 1
                    // therefore gives the VerifiedType whose value is 1 in the first case and
                    // Password in the second.
                    if (Machine.UserExtFmt > 0)
                    {
                        item.Verified = (VerifiedType)((iVerifiedMode >= 0 && iVerifiedMode <= 20) ? iVerifiedMode : 0);
                    }
                    else
                    {
                        switch (iVerifiedMode)
                        {
                            case 0:
                                item.Verified = VerifiedType.Fingerprint;
                                break;
                            case 1:
                                item.Verified = VerifiedType.Password;
                                break;
                            case 2:
                                item.Verified = VerifiedType.Mix_Card_Or_Fingerprint;
                                break;
                            default:
                                item.Verified = VerifiedType.Unkhow;
                                break;
                        }
                    }
                    item.Cardno = "";
                    item.DoorID = "1";
                    // The raw state text is parsed again. A non-number yields state 0 and is
                    // counted as check-in.
                    int.TryParse(item.InOutState, out state);
                    // Only state 7 is reported as Unlock_By_Fingerprint; every other state is
                    // Normal.
                    item.EventType = (state == 7) ? EventType.Unlock_By_Fingerprint : EventType.Normal;
                    switch (state)
                    {
                        case 0:
                        case 3:
                        case 4:
                            iInOutMode = (int)InOutStatus.CheckIn;
                            break;
                        case 1:
                        case 2:
                        case 5:
                            iInOutMode = (int)InOutStatus.CheckOut;
                            break;
                        default:
                            iInOutMode = (int)InOutStatus.Others;
                            break;
                    }
                    // Replaces the raw text with the state shifted left four bits plus the
                    // InOutStatus value, so state 2 gives 32 plus the CheckOut value. While the
                    // mode value stays below 16, shifting right four bits recovers the state.
                    item.InOutState = ((int)((state << 4) + (iInOutMode))).ToString();
                    lstTransaction.Add(item);
                }
            }
            return lstTransaction.Count;
        }
        #endregion
        #region 导出
        /// <summary>
        /// 写入用户卡信息，并且返回导出的用户数
        /// </summary>
        /// <param name="lstUserInfo">用户信息来源</param>
        /// <param name="dir">用户信息写入路径</param>
        public int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine, Dictionary<int, AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ = true)
        {
            // Writes user.dat into dir in the TFT or black-and-white record layout, chosen by
            // Machine.IsTFTMachine, and returns the number of input users. dicUserId_TimeSeg is
            // read only when useDefaultTZ is false.
            UserInfo item;
            byte[] data;
            int iPrivilege;
            List<User_TFT> lstUserTFT;
            List<UserBW> lstUserBW;
            if (Machine.IsTFTMachine)
            {
                lstUserTFT = new List<User_TFT>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    item = lstUserInfo[i];
                    User_TFT tmpuser = new User_TFT();
                    // An empty card leaves CardNo at the struct default. Text that is not an
                    // unsigned number makes uint.Parse throw, and no file is written in this call.
                    if (!string.IsNullOrEmpty(item.CardNo))
                    {
                        tmpuser.CardNo = uint.Parse(item.CardNo);
                    }
                    tmpuser.Group = 1;//最小权限为1
                    tmpuser.Name = item.Name;
                    tmpuser.Password = item.PassWord;
                    // The cast keeps only the low 16 bits of UserId, so 70000 is stored as 4464.
                    tmpuser.PIN = (ushort)item.UserId;
                    tmpuser.PIN2 = item.BadgeNumber;
                    if (useDefaultTZ)
                    {
                        // The fourth slot is 1 in every branch; only the first three come from the
                        // user's time segment.
                        tmpuser.TimeZones = new ushort[4] { 1, 0, 0, 1 };
                    }
                    else
                    {
                        if (dicUserId_TimeSeg.ContainsKey(item.UserId))
                        {
                            AccTimeseg timegroup = dicUserId_TimeSeg[item.UserId];
                            tmpuser.TimeZones = new ushort[4] { (ushort)timegroup.TimeZone1Id,
                                                                    (ushort)timegroup.TimeZone2Id,
                                                                    (ushort)timegroup.TimeZone3Id,
                                                                    1};
                        }
                        else//没有设该人员时间段
                        {
                            tmpuser.TimeZones = new ushort[4] { 1, 0, 0, 1 };
                        }
                    }
                    // Privileges 3 and 14 are both written as 14, and everything else as 0, so TFT
                    // files carry only these two values. ImportUserInfo keeps the raw byte on the
                    // TFT side.
                    switch (item.Privilege)
                    {
                        case 0://收银员
                            iPrivilege = 0;
                            break;
                        case 14:
                        case 3://登记人员
                            iPrivilege = 14;
                            break;
                        default:
                            iPrivilege = 0;
                            break;
                    }
                    tmpuser.Privilege = (byte)iPrivilege;
                    lstUserTFT.Add(tmpuser);
                }
                data = StructureHelper.Struct2Bytes<User_TFT>(lstUserTFT);
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat");
            }
            else
            {
                lstUserBW = new List<UserBW>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    item = lstUserInfo[i];
                    UserBW tmpuser = new UserBW();
                    if (!string.IsNullOrEmpty(item.CardNo))
                    {
                        tmpuser.CardNo = uint.Parse(item.CardNo);
                    }
                    tmpuser.Group = 1;
                    tmpuser.Name = item.Name;
                    tmpuser.Password = item.PassWord;
                    tmpuser.PIN = (ushort)item.UserId;
                    // The black-and-white layout stores the badge as a number, so BadgeNumber must
                    // parse as a uint or the export throws.
                    tmpuser.PIN2 = uint.Parse(item.BadgeNumber);
                    // The privilege is written as given, without the 3-to-14 mapping that the TFT
                    // branch applies.
                    tmpuser.Privilege = (byte)(item.Privilege);
                    if (useDefaultTZ)
                    {
                        tmpuser.TimeZones = (ushort)0x1;
                    }
                    else
                    {
                        if (dicUserId_TimeSeg.ContainsKey(item.UserId))
                        {
                            AccTimeseg timegroup = dicUserId_TimeSeg[item.UserId];
                            tmpuser.Group = (byte)((timegroup.TimeZone3Id) & 0x31);
                            // Packs three zone IDs into one 16-bit word: TimeZone3Id in the top
                            // four bits, TimeZone2Id in the six bits below it and TimeZone1Id in
                            // the low six bits, each masked to its width. With TimeZone1Id 2,
                            // TimeZone2Id 3 and TimeZone3Id 1, the result is 2 + 192 + 4096 =
                            // 4290, which is 0x10C2.
                            tmpuser.TimeZones = (ushort)(((timegroup.TimeZone3Id << 12) & 0xF000) + ((timegroup.TimeZone2Id << 6) & 0xFC0) + ((timegroup.TimeZone1Id) & 0x3F));
                        }
                        else//没有设该人员时间段
                        {
                            tmpuser.TimeZones = (ushort)0x1;
                        }
                    }
                    lstUserBW.Add(tmpuser);
                }
                data = StructureHelper.Struct2Bytes<UserBW>(lstUserBW);
                WriteData2File(data, dir.FullName + "\\user.dat");
            }
            return lstUserInfo.Count;
        }
        /// <summary>
        /// 导出指纹9.0或者10.0指纹数据，返回导出的人数量
        /// </summary>
        /// <param name="lstFPTemplate">指纹模板</param>
        /// <param name="dir">路径</param>
        public int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            // Writes template.fp10.1 from TEMPLATE4 when Machine.FpVersion is 10, and template.dat
            // from TEMPLATE3 otherwise. Templates whose data for the chosen format is null are
            // skipped. The return value counts templates written, not distinct users.
            byte[] data, tmpdata;
            int iLenth = 0, iNextOffset = 0;
            int iPinCount = 0;
            Template item;
            List<byte[]> listAll;
            if (Machine.FpVersion == 10)//用10算法下载到设备【模板为10算法的模板】
            {
                listAll = new List<byte[]>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    item = lstFPTemplate[i];
                    if (item.TEMPLATE4 != null)
                    {
                        Template10 mTemplate10 = new Template10();
                        // The low bits carry FINGERID, and bit 0x10 is set when Flag is 3. For
                        // example, finger 6 with Flag 3 gives 0x16, and with Flag 1 gives 0x06.
                        mTemplate10.FingerID = (byte)((item.FINGERID) | (item.Flag == 3 ? 0X10 : 0X00));
                        mTemplate10.PIN = (ushort)item.USERID;
                        mTemplate10.Template = item.TEMPLATE4;
                        mTemplate10.Valid = (byte)(item.Flag);
                        // Record sizes are summed first so the output can be allocated once. Each
                        // record's ToByteArray bytes are then laid end to end, the layout that
                        // ImportFingerPrint walks using each record's leading length. Sizing the
                        // buffer this way requires Size to equal the length that ToByteArray
                        // returns.
                        iLenth += mTemplate10.Size;
                        tmpdata = mTemplate10.ToByteArray();
                        listAll.Add(tmpdata);
                        iPinCount++;
                    }
                }
                // With no non-null TEMPLATE4 entries, the buffer is empty and a zero-byte file is
                // written.
                data = new byte[iLenth];
                iNextOffset = 0;
                for (int i = 0; i < listAll.Count; i++)
                {
                    Array.Copy(listAll[i], 0, data, iNextOffset, listAll[i].Length);
                    iNextOffset += listAll[i].Length;
                }
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.fp10.1");//ZK10.0算法的指纹数据文件写入到U盘
                return iPinCount;
            }
            else//ZK9.0算法的数据 //9.0版本算法下载到设备的模板 （在客户端算法为10.0时，此种要就要在设备菜单参数中开启兼容9.0算法模板）
            {
                // Version 9 needs no manual layout, because Template9 records are serialized as
                // one fixed-size struct array.
                List<Template9> lstTemplate9 = new List<Template9>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    item = lstFPTemplate[i];
                    if (item.TEMPLATE3 != null)
                    {
                        Template9 mTemplate9;
                        mTemplate9 = new Template9();
                        mTemplate9.FingerID = (byte)((item.FINGERID) | (item.Flag == 3 ? 0X10 : 0X00));
                        mTemplate9.PIN = (ushort)item.USERID;
                        mTemplate9.Template = item.TEMPLATE3;
                        mTemplate9.Valid = (byte)(item.Flag);
                        lstTemplate9.Add(mTemplate9);
                    }
                }
                data = StructureHelper.Struct2Bytes<Template9>(lstTemplate9);
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.dat");//ZK9.0算法的指纹数据文件写入到U盘
                return lstTemplate9.Count;
            }
        }
        /// <summary>
        /// 导出指纹模板数据
        /// </summary>
        /// <param name="lstFPTemplate">要导出的指模信息</param>
        public int ExportFingerPrintTemplate(List<BioTemplate> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            // Writes the same two files as ExportFingerPrint, but from generic BioTemplate rows.
            // TemplateData is Base64 text decoded per row, TemplateNO is the finger index and
            // ValidFlag must be numeric text. Invalid Base64 or a non-numeric ValidFlag throws
            // before any file is written.
            byte[] data, tmpdata;
            int iLenth = 0, iNextOffset = 0;
            int iPinCount = 0;
            BioTemplate item;
            List<byte[]> listAll;
            if (Machine.FpVersion == 10)
            {
                listAll = new List<byte[]>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    item = lstFPTemplate[i];
                    if (item.TemplateData != null)
                    {
                        Template10 mTemplate10 = new Template10();
                        // For example, TemplateNO 2 with IsDuress "1" gives 0x12. Any other
                        // IsDuress text, including "0" or null, leaves the bit clear.
                        mTemplate10.FingerID = (byte)((item.TemplateNO) | ((item.IsDuress == "1") ? 0X10 : 0X00));
                        mTemplate10.PIN = (ushort)item.UserID;
                        mTemplate10.Template = Convert.FromBase64String(item.TemplateData);
                        mTemplate10.Valid = (byte)Convert.ToInt32(item.ValidFlag);
                        iLenth += mTemplate10.Size;
                        tmpdata = mTemplate10.ToByteArray();
                        listAll.Add(tmpdata);
                        iPinCount++;
                    }
                }
                data = new byte[iLenth];
                iNextOffset = 0;
                for (int i = 0; i < listAll.Count; i++)
                {
                    Array.Copy(listAll[i], 0, data, iNextOffset, listAll[i].Length);
                    iNextOffset += listAll[i].Length;
                }
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.fp10.1");//ZK10.0算法的指纹数据文件写入到U盘
                return iPinCount;
            }
            else
            {
                List<Template9> lstTemplate9 = new List<Template9>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    item = lstFPTemplate[i];
                    if (item.TemplateData != null)
                    {
                        Template9 mTemplate9;
                        mTemplate9 = new Template9();
                        mTemplate9.FingerID = (byte)((item.TemplateNO) | ((item.IsDuress == "1") ? 0X10 : 0X00));
                        mTemplate9.PIN = (ushort)item.UserID;
                        mTemplate9.Template = Convert.FromBase64String(item.TemplateData);
                        mTemplate9.Valid = (byte)Convert.ToInt32(item.ValidFlag);
                        lstTemplate9.Add(mTemplate9);
                    }
                }
                data = StructureHelper.Struct2Bytes<Template9>(lstTemplate9);
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.dat");//ZK9.0算法的指纹数据文件写入到U盘
                return lstTemplate9.Count;
            }
        }
        /// <summary>
        /// 导出指静脉模板
        /// </summary>
        /// <param name="lstFVTemplate">指静脉模板</param>
        /// <param name="dir">路径</param>
        /// <param name="Machine">设备型号</param>
        public int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            // Writes veintemplate with one fixed-size record per input template. It returns the
            // number of distinct Pin strings, so one person with three veins counts once.
            byte[] data;
            int UserID;
            FingerVein item;
            List<StdUDiskModel.FingerVein> lstTemplateStd = new List<StdUDiskModel.FingerVein>();
            List<string> TotalPins = new List<string>();
            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                item = lstFVTemplate[i];
                StdUDiskModel.FingerVein tmpTemplate = new StdUDiskModel.FingerVein();
                // UserID is renumbered from 1 in list order rather than taken from the item. The
                // first template gets 1 and the tenth gets 10, even when several belong to the
                // same person.
                UserID = i + 1;
                tmpTemplate.UserID = (uint)UserID;
                // The PIN text is padded with NULs to 24 characters before encoding. For ASCII
                // digits that makes 24 bytes, which ImportFingerVein trims back off.
                tmpTemplate.PIN2 = Encoding.Default.GetBytes(item.Pin.PadRight(24, '\0').ToCharArray());
                tmpTemplate.FingerID = (byte)item.FingerID;
                tmpTemplate.Valid = (byte)item.Valid;
                tmpTemplate.Size = (ushort)item.Size;
                tmpTemplate.fvIndex = item.Fv_ID_Index;
                tmpTemplate.Template = item.Template;
                lstTemplateStd.Add(tmpTemplate);
                if (!TotalPins.Contains(item.Pin))
                {
                    TotalPins.Add(item.Pin);//返回界面成功下载指静脉数量，因为一个人有多个指静脉
                }
            }
            data = StructureHelper.Struct2Bytes<StdUDiskModel.FingerVein>(lstTemplateStd);
            WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "veintemplate");
            return TotalPins.Count;
        }
        /// <summary>
        /// 导出通用生物模块格式 指静脉
        /// </summary>
        public int ExportFingerVeinTemplate(List<BioTemplate> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            // Builds a DataTable whose columns mirror the biotemplate.dat keys and lets
            // RemovableDiskDataManager.ExportData write it. Rows with null TemplateData are
            // skipped.
            int iRults;
            DataTable dt;
            BioTemplate item;
            int templateNOCount = 0;
            List<int> lstProjects;
            Dictionary<int, List<int>> dicItemCount = new Dictionary<int, List<int>>();
            dt = new DataTable();
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("No", typeof(string));
            dt.Columns.Add("Index", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Duress", typeof(string));
            dt.Columns.Add("Type", typeof(string));
            dt.Columns.Add("MajorVer", typeof(string));
            dt.Columns.Add("MinorVer", typeof(string));
            dt.Columns.Add("Format", typeof(string));
            dt.Columns.Add("Tmp", typeof(string));
            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                item = lstFVTemplate[i];
                if (item.TemplateData != null)
                {
                    DataRow dRow = dt.NewRow();
                    dRow["Pin"] = item.BadgeNumber;
                    dRow["No"] = item.TemplateNO;
                    dRow["Index"] = item.TemplateNOIndex;
                    dRow["Valid"] = item.ValidFlag;
                    dRow["Duress"] = item.IsDuress;
                    dRow["Type"] = item.BioType;//指静脉使用通用生模块算法,类型3;  
                    // Version "3.1" fills MajorVer with 3 and MinorVer with 1. A version without a
                    // dot fills only MajorVer and leaves MinorVer empty.
                    string[] sArray = item.Version.Split('.');
                    if (sArray != null)
                    {
                        dRow["MajorVer"] = sArray[0];
                    }
                    if (sArray != null && sArray.Length >= 2)
                    {
                        dRow["MinorVer"] = sArray[1];
                    }
                    dRow["Format"] = item.DataFormat;
                    dRow["Tmp"] = item.TemplateData;
                    dt.Rows.Add(dRow);
                    // Counts distinct (UserID, TemplateNO) pairs. User 5 with TemplateNO 0, 1 and
                    // 1 adds 2, because the repeated number is already in that user's list.
                    if (!dicItemCount.ContainsKey(lstFVTemplate[i].UserID))
                    {
                        templateNOCount++;
                        //将模板ID添加到height的集合当中
                        lstProjects = new List<int>();
                        lstProjects.Add(lstFVTemplate[i].TemplateNO);
                        dicItemCount.Add(lstFVTemplate[i].UserID, lstProjects);
                    }
                    else//统计一个人有多少个指静脉模板
                    {
                        lstProjects = dicItemCount[lstFVTemplate[i].UserID];
                        if (!lstProjects.Contains(lstFVTemplate[i].TemplateNO))
                        {
                            templateNOCount++;
                            lstProjects.Add(lstFVTemplate[i].TemplateNO);
                        }
                    }
                }
            }
            // A negative result from ExportData is passed through unchanged as an error code. When
            // it is zero or more, the pair count is returned instead.
            iRults = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FingerVein, dt, dir);
            if (iRults >= 0)
                return templateNOCount;//返回一个人的指静脉模板数
            else
                return iRults;
        }
        /// <summary>
        /// 导出标准人脸模板数据
        /// </summary>
        /// <param name="lstFaceTemplate">人脸模板</param>
        public int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine)
        {
            // Writes ssrface.dat from FaceTemp rows, skipping any whose UserId exceeds 65535 so
            // that the 16-bit PIN cannot wrap. It returns the number of distinct PINs exported.
            byte[] data;
            ushort pin;
            FaceTemp item;
            List<StdUDiskModel.FaceTemp> lstTemplateStd = new List<StdUDiskModel.FaceTemp>();
            List<ushort> TotalPins = new List<ushort>();
            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                item = lstFaceTemplate[i];
                if (item.UserId <= ushort.MaxValue)
                {
                    pin = (ushort)item.UserId;
                    StdUDiskModel.FaceTemp tmpTemplate = new StdUDiskModel.FaceTemp();
                    tmpTemplate.ActiveTime = (uint)item.ActiveTime;
                    tmpTemplate.Face = item.Template;
                    tmpTemplate.FaceID = (byte)item.FaceId;
                    tmpTemplate.PIN = (ushort)pin;
                    tmpTemplate.Reserve = (ushort)item.Reserve;
                    tmpTemplate.Valid = (byte)item.Valid;
                    tmpTemplate.VfCount = (uint)item.VFCOUNT;
                    // The records written are the ones that FaceDataConverter.DBFace2StdUFace
                    // returns for the item. AddRange lets the converter yield several records for
                    // one face.
                    lstTemplateStd.AddRange(FaceDataConverter.DBFace2StdUFace(item));
                    if (!TotalPins.Contains(pin))
                    {
                        TotalPins.Add(pin);//返回界面成功下载人脸数量，因为一个人有多个人脸模板
                    }
                }
            }
            data = StructureHelper.Struct2Bytes<StdUDiskModel.FaceTemp>(lstTemplateStd);
            WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat");
            return TotalPins.Count;
        }
        /// <summary>
        /// 导出支持新人脸算法的模板数据
        /// </summary>
        /// <param name="lstBioTemplate">人脸模板</param>
        public int ExportFaceTemplate(List<BioTemplate> lstBioTemplate, DirectoryInfo dir, Machines Machine)
        {
            // Turns each BioTemplate row into a FaceTemp and passes it through the same converter
            // into ssrface.dat. The filter tests UserID, but the PIN stored and counted is
            // BadgeNumber, so the return value is the number of distinct badge numbers.
            byte[] data;
            BioTemplate item;
            List<string> TotalPins = new List<string>();
            List<StdUDiskModel.FaceTemp> lstTemplateStd = new List<StdUDiskModel.FaceTemp>();
            for (int i = 0; i < lstBioTemplate.Count; i++)
            {
                item = lstBioTemplate[i];
                if (item.UserID <= ushort.MaxValue)
                {
                    FaceTemp mFaceTemp;
                    mFaceTemp = new FaceTemp();
                    mFaceTemp.ActiveTime = 0;
                    // The template text is converted to bytes with the default code page, not
                    // decoded from Base64.
                    mFaceTemp.Template = Encoding.Default.GetBytes(item.TemplateData);
                    mFaceTemp.FaceId = 0;
                    mFaceTemp.Pin = item.BadgeNumber;
                    mFaceTemp.Reserve = 0;
                    // Only ValidFlag "0" becomes 0; any other text, including null or empty,
                    // becomes 1.
                    mFaceTemp.Valid = (byte)(item.ValidFlag == "0" ? 0 : 1);
                    mFaceTemp.VFCOUNT = 0;
                    lstTemplateStd.AddRange(FaceDataConverter.DBFace2StdUFace(mFaceTemp));
                    if (!TotalPins.Contains(item.BadgeNumber))
                    {
                        TotalPins.Add(item.BadgeNumber);//返回界面成功下载人脸数量，因为一个人有多个人脸模板
                    }
                }
            }
            data = StructureHelper.Struct2Bytes<StdUDiskModel.FaceTemp>(lstTemplateStd);
            WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat");
            return TotalPins.Count;
        }
        /// <summary>
        /// 导出生物模块数据
        /// </summary>
        /// <param name="lstBioTemplate">要导出的生物模块模板数据</param>
        /// <param name="bioTemplateType">生物模块数据类型</param>
        public int ExportBioTemplateData(List<BioTemplate> lstBioTemplate, BioTemplateType bioTemplateType, DirectoryInfo dir, Machines Machine)
        {
            // Writes biotemplate.dat as one tab-separated key=value line per template, in the
            // format ImportBioTemplate parses. The returned count's meaning depends on
            // bioTemplateType. Any exception is logged and 0 is returned.
            try
            {
                int iRults;
                int iItemCount = 0;
                List<int> lstProjects;
                string strbitemp = string.Empty;
                Dictionary<int, List<int>> dicItemCount = new Dictionary<int, List<int>>();
                foreach (BioTemplate item in lstBioTemplate)
                {
                    // Version "10.2" yields MajorVer 10 and MinorVer 2. With no dot, MinorVer is
                    // written as "0".
                    string[] strArray = item.Version.Split('.');
                    StringBuilder strData = new StringBuilder();
                    // Type comes from the bioTemplateType argument rather than item.BioType, so
                    // every line in one export carries the same type.
                    strData.Append(
                        string.Format("Pin={0}\tNo={1}\tIndex={2}\tValid={3}\tDuress={4}\tType={5}\tMajorVer={6}\tMinorVer={7}\tFormat={8}\tTmp={9}" + "\r\n"
                        , item.BadgeNumber, item.TemplateNO, item.TemplateNOIndex, item.ValidFlag
                            , item.IsDuress, (int)bioTemplateType, strArray[0]
                            , (strArray.Length >= 2) ? strArray[1] : "0", item.DataFormat, item.TemplateData)
                        );
                    // Lines are joined into one string and encoded once with the system default
                    // code page, the same code page ImportBioTemplate reads with.
                    strbitemp = strbitemp + strData.ToString();
                    if (!dicItemCount.ContainsKey(item.UserID))
                    {
                        iItemCount++;
                        //将模板ID添加到height的集合当中
                        lstProjects = new List<int>();
                        lstProjects.Add(item.TemplateNO);
                        dicItemCount.Add(item.UserID, lstProjects);
                    }
                    else//统计一个人有多少个模板
                    {
                        lstProjects = dicItemCount[item.UserID];
                        // For AlgVer9_10, only the first template of each UserID is counted, so
                        // the result is the number of users. For other types it is the number of
                        // distinct (UserID, TemplateNO) pairs. For example, user 4 with TemplateNO
                        // 1 and 2 gives 1 for AlgVer9_10 and 2 otherwise.
                        if (!lstProjects.Contains(item.TemplateNO) && bioTemplateType != BioTemplateType.AlgVer9_10)
                        {
                            iItemCount++;
                            lstProjects.Add(item.TemplateNO);
                        }
                    }
                }
                byte[] data = System.Text.Encoding.Default.GetBytes(strbitemp);
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "biotemplate.dat");
                iRults = iItemCount;
                return iRults;
            }
            catch (Exception ex)
            {
                // The file is written only after the loop, so an exception while building lines
                // leaves it untouched. A failure inside WriteData2File can leave it truncated or
                // partly written.
                OBMEVAN.Utils.SysLogServer.WriteLogs("ExportBioTemplateData:" + ex.Message);
                int iRults;
                iRults = 0;
                return iRults;
            }
        }
        /// <summary>
        /// 从软盘导出授权
        /// </summary>
        public int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine)
        {
            // Unsupported here, as are the time zone, holiday, first-card, multi-card and in/out
            // exports below. Callers get NotSupportedException and nothing is written.
            throw new NotSupportedException();
        }
        /// <summary>
        /// 从软盘导出时间段（暂不考虑）
        /// </summary>
        public int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 从软盘导出假期（暂不考虑）
        /// </summary>
        public int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 从软盘导出首字卡（暂不考虑）
        /// </summary>
        public int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 从软盘导出组合开门（暂不考虑）
        /// </summary>
        public int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 从软盘导出输入输出点（暂不考虑）
        /// </summary>
        public int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates the file or truncates an existing one, then writes the whole array; an empty
        /// array leaves a zero-length file. Every struct-based export and the text bio export end
        /// here, so an earlier copy of the target file is replaced, not appended to.
        /// </summary>
        private void WriteData2File(Byte[] data, String FullFileName)
        {
            FileStream fs = new FileStream(FullFileName, FileMode.Create, FileAccess.Write);
            fs.Write(data, 0, data.Length);
            fs.Close();
            fs = null;
        }
        #endregion
    }
}
