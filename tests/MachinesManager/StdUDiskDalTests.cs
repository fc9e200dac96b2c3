/*
 * Checks the files StdUDiskDal writes for a U-disk transfer, and the attendance file it reads
 * back. Each test works in its own temporary folder, which Dispose deletes with its contents.
 * Fixed-size record files are decoded with StructureHelper.Bytes2StructList. The variable-length
 * fp10 file is read through Template10's constructor, and biotemplate.dat is compared as text. The
 * aliases keep the database models FaceTemp and FingerVein apart from the on-disk structs of the
 * same names. Several tests export twice into one folder, and the second read shows the later
 * export replaced the earlier file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdUDiskModel;
using OBMEVAN.MachinesManager.UDisk;
using OBMEVAN.Utils;
using Xunit;
using FaceTemp = OBMEVAN.Data.Model.FaceTemp;
using FingerVein = OBMEVAN.Data.Model.FingerVein;
using UFace = OBMEVAN.Data.Model.StdUDiskModel.FaceTemp;
using UVein = OBMEVAN.Data.Model.StdUDiskModel.FingerVein;

namespace OBMEVAN.Tests.MachinesManager
{
    /// <summary>U-disk files StdUDiskDal writes into a folder, read back record by record.</summary>
    public class StdUDiskDalTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test instance gives every test an empty folder, so files never mix
        /// between tests.
        /// </summary>
        private readonly DirectoryInfo dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "udisk_" + Guid.NewGuid().ToString("N")));
        private readonly StdUDiskDal udisk = new StdUDiskDal();

        public void Dispose()
        {
            dir.Delete(true);
        }

        private List<T> Read<T>(string file) where T : struct
        {
            // Cuts the whole file into consecutive records of T, so a leftover record from an
            // earlier export would show up as an extra element.
            return StructureHelper.Bytes2StructList<T>(File.ReadAllBytes(Path.Combine(dir.FullName, file)));
        }

        private static byte[] Bytes(int length, int seed)
        {
            // Values wrap past 255 through the byte cast. Different seeds give arrays that differ
            // at every position, so a mixed-up payload fails the comparison.
            return Enumerable.Range(0, length).Select(i => (byte)(seed + i)).ToArray();
        }

        [Fact]
        public void ExportsUsersForTftAndBlackAndWhiteDevices()
        {
            List<UserInfo> users = new List<UserInfo> {
                new UserInfo { UserId = 1, BadgeNumber = "1001", Name = "Ann", PassWord = "12", CardNo = "123456", Privilege = 3 },
                new UserInfo { UserId = 2, BadgeNumber = "1002", Name = "Bob", PassWord = "", CardNo = "" } };
            Dictionary<int, AccTimeseg> zones = new Dictionary<int, AccTimeseg> { { 1, new AccTimeseg { TimeZone1Id = 2, TimeZone2Id = 3, TimeZone3Id = 4 } } };

            // Ann's privilege 3 is written as 14 on TFT records. Her zone entry gives time zones
            // 2, 3 and 4, followed by 1. Bob has no entry and gets 1,0,0,1. His empty card number
            // becomes 0, and both users get group 1.
            Assert.Equal(2, udisk.ExportUserInfo(users, dir, new Machines { IsTFTMachine = true }, zones, false));
            List<User_TFT> tft = Read<User_TFT>("user.dat");
            Assert.Equal(new[] { "1:1001:Ann:12:123456:14:1:2,3,4,1", "2:1002:Bob::0:0:1:1,0,0,1" },
                tft.Select(u => string.Join(":", u.PIN, u.PIN2, u.Name, u.Password, u.CardNo, u.Privilege, u.Group, string.Join(",", u.TimeZones))));

            // With no zone map, black-and-white records keep privilege 3 as given and store a
            // single TimeZones value of 1.
            Assert.Equal(2, udisk.ExportUserInfo(users, dir, new Machines { IsTFTMachine = false }, null));
            List<UserBW> bw = Read<UserBW>("user.dat");
            Assert.Equal(new[] { "1:1001:Ann:12:123456:3:1", "2:1002:Bob::0:0:1" },
                bw.Select(u => string.Join(":", u.PIN, u.PIN2, u.Name, u.Password, u.CardNo, u.Privilege, u.TimeZones)));

            // A black-and-white user's three time zones take bits 0-5, 6-11 and 12-15.
            udisk.ExportUserInfo(users, dir, new Machines { IsTFTMachine = false }, zones, false);
            // For Ann this is 2 + 192 + 16384 = 16578. Bob has no zone entry and keeps 1.
            Assert.Equal(new[] { 2 + (3 << 6) + (4 << 12), 1 }, Read<UserBW>("user.dat").Select(u => (int)u.TimeZones));
        }

        [Fact]
        public void ExportsFingerprintsForAlgorithms10And9()
        {
            // The third template has no data and is not exported, so both exports count 2.
            List<Template> fingers = new List<Template> {
                new Template { USERID = 1, FINGERID = 3, TEMPLATE4 = Bytes(50, 1), TEMPLATE3 = Bytes(400, 1), Flag = 1 },
                new Template { USERID = 2, FINGERID = 4, TEMPLATE4 = Bytes(70, 2), TEMPLATE3 = Bytes(500, 2), Flag = 3 },
                new Template { USERID = 3, FINGERID = 0 } };

            Assert.Equal(2, udisk.ExportFingerPrint(fingers, dir, new Machines { FpVersion = 10 }));
            byte[] data = File.ReadAllBytes(Path.Combine(dir.FullName, "template.fp10.1"));
            List<Template10> read10 = new List<Template10>();
            // Each fp10 record starts with its own UInt16 length. The loop takes that many bytes,
            // builds a Template10, and advances by its Size, so Size must equal the length prefix
            // or the next record is misread.
            for (int i = 0; i < data.Length; i += read10.Last().Size)
                read10.Add(new Template10(data.Skip(i).Take(BitConverter.ToUInt16(data, i)).ToArray()));
            // Valid carries the Flag value, 3 for the second template, and finger 4 is written as
            // 20. The fp10 file holds TEMPLATE4, not TEMPLATE3.
            Assert.Equal(new[] { "1:3:1", "2:20:3" }, read10.Select(t => t.PIN + ":" + t.FingerID + ":" + t.Valid));
            Assert.Equal(fingers[1].TEMPLATE4, read10[1].Template);

            Assert.Equal(2, udisk.ExportFingerPrint(fingers, dir, new Machines { FpVersion = 9 }));
            List<Template9> read9 = Read<Template9>("template.dat");
            Assert.Equal(new[] { "1:3:1:400", "2:20:3:500" }, read9.Select(t => t.PIN + ":" + t.FingerID + ":" + t.Valid + ":" + t.Size));
            // Algorithm 9 records take TEMPLATE3, zero-padded to a fixed 602 bytes, with Size
            // holding the real length of 400 or 500.
            Assert.Equal(fingers[1].TEMPLATE3.Concat(new byte[102]), read9[1].Template);

            // From stored templates, Valid comes from ValidFlag, not from the duress flag.
            List<BioTemplate> bio = new List<BioTemplate> {
                new BioTemplate { UserID = 1, TemplateNO = 3, ValidFlag = "1", IsDuress = "0", TemplateData = "QUJD" },
                new BioTemplate { UserID = 2, TemplateNO = 4, ValidFlag = "0", IsDuress = "1", TemplateData = "REVG" } };
            // Valid comes from ValidFlag even when IsDuress is set. TemplateNO 4 is again written
            // as finger 20.
            Assert.Equal(2, udisk.ExportFingerPrintTemplate(bio, dir, new Machines { FpVersion = 10 }));
            data = File.ReadAllBytes(Path.Combine(dir.FullName, "template.fp10.1"));
            read10.Clear();
            for (int i = 0; i < data.Length; i += read10.Last().Size)
                read10.Add(new Template10(data.Skip(i).Take(BitConverter.ToUInt16(data, i)).ToArray()));
            Assert.Equal(new[] { "1:3:1", "2:20:0" }, read10.Select(t => t.PIN + ":" + t.FingerID + ":" + t.Valid));
            Assert.Equal(2, udisk.ExportFingerPrintTemplate(bio, dir, new Machines { FpVersion = 9 }));
            Assert.Equal(new[] { "1:3:1", "2:20:0" }, Read<Template9>("template.dat").Select(t => t.PIN + ":" + t.FingerID + ":" + t.Valid));
        }

        [Fact]
        public void ExportsFingerVeinsAsRecordsAndAsBioTemplates()
        {
            List<FingerVein> veins = new List<FingerVein> {
                new FingerVein { Pin = "1001", FingerID = 1, Fv_ID_Index = 0, Valid = 1, Size = 300, Template = Bytes(300, 1) },
                new FingerVein { Pin = "1001", FingerID = 1, Fv_ID_Index = 1, Valid = 1, Size = 300, Template = Bytes(300, 2) },
                new FingerVein { Pin = "1002", FingerID = 2, Fv_ID_Index = 0, Valid = 1, Size = 200, Template = Bytes(200, 3) } };

            // Three vein records are written, yet the call returns 2. Each record's UserID is its
            // position from 1, not the person's id.
            Assert.Equal(2, udisk.ExportFingerVein(veins, dir, new Machines()));
            List<UVein> read = Read<UVein>("veintemplate");
            Assert.Equal(new[] { "1:1001:1:0:300", "2:1001:1:1:300", "3:1002:2:0:200" },
                read.Select(v => string.Join(":", v.UserID, Encoding.ASCII.GetString(v.PIN2).TrimEnd('\0'), v.FingerID, v.fvIndex, v.Size)));
            // PIN2 holds the Pin as ASCII padded with zero bytes, and each template is zero-padded
            // to 1024 bytes.
            Assert.Equal(veins[2].Template.Concat(new byte[1024 - 200]), read[2].Template);

            List<BioTemplate> bio = new List<BioTemplate> {
                new BioTemplate { UserID = 1, BadgeNumber = "1001", TemplateNO = 1, ValidFlag = "1", IsDuress = "0", BioType = 7, Version = "3.0", TemplateData = "QUJD" },
                new BioTemplate { UserID = 1, BadgeNumber = "1001", TemplateNO = 2, TemplateNOIndex = 1, ValidFlag = "1", IsDuress = "0", BioType = 7, Version = "3", DataFormat = 1, TemplateData = "REVG" } };
            // Each line holds tab-separated Key=value pairs ending in CRLF. Version "3.0" splits
            // into MajorVer=3 and MinorVer=0. The second template's Version "3" gives no MinorVer
            // field and its DataFormat 1 gives Format=1.
            Assert.Equal(2, udisk.ExportFingerVeinTemplate(bio, dir, new Machines()));
            Assert.Equal("Pin=1001\tNo=1\tIndex=0\tValid=1\tDuress=0\tType=7\tMajorVer=3\tMinorVer=0\tFormat=0\tTmp=QUJD\r\n"
                + "Pin=1001\tNo=2\tIndex=1\tValid=1\tDuress=0\tType=7\tMajorVer=3\tFormat=1\tTmp=REVG\r\n",
                File.ReadAllText(Path.Combine(dir.FullName, "biotemplate.dat")));
        }

        [Fact]
        public void ExportsFacesFromFaceRecordsAndBioTemplates()
        {
            // A template longer than one record's face field takes two records.
            List<FaceTemp> faces = new List<FaceTemp> { new FaceTemp { UserId = 5, FaceId = 0, Valid = 1, Template = Bytes(3000, 1) } };
            // 3000 bytes fill a 2048-byte first record, FaceID 0, and spill 952 bytes into FaceID
            // 1. The call counts 1 template, not 2 records.
            Assert.Equal(1, udisk.ExportFaceTemplate(faces, dir, new Machines()));
            List<UFace> read = Read<UFace>("ssrface.dat");
            Assert.Equal(new[] { "5:0:1:2048", "5:1:1:952" }, read.Select(f => f.PIN + ":" + f.FaceID + ":" + f.Valid + ":" + f.Size));
            // Joining the first record's face with the used part of the second gives back the
            // original template exactly.
            Assert.Equal(faces[0].Template, read[0].Face.Concat(read[1].Face.Take(952)));

            // Without a UserId the PIN comes from the badge number.
            List<BioTemplate> bio = new List<BioTemplate> { new BioTemplate { BadgeNumber = "7", ValidFlag = "0", TemplateData = "RkFDRQ==" } };
            // With no UserId, PIN 7 comes from BadgeNumber and Valid 0 from ValidFlag.
            Assert.Equal(1, udisk.ExportFaceTemplate(bio, dir, new Machines()));
            UFace face = Assert.Single(Read<UFace>("ssrface.dat"));
            // Size 8 is the length of the base64 text, because the face field stores that text as
            // ASCII rather than decoded bytes.
            Assert.Equal("7:0:8:RkFDRQ==", face.PIN + ":" + face.Valid + ":" + face.Size + ":" + Encoding.ASCII.GetString(face.Face, 0, face.Size));
        }

        [Fact]
        public void ExportsBioTemplateDataCountingEachPersonsTemplates()
        {
            List<BioTemplate> bio = new List<BioTemplate> {
                new BioTemplate { UserID = 1, BadgeNumber = "1001", TemplateNO = 0, ValidFlag = "1", IsDuress = "0", Version = "5.8", DataFormat = 0, TemplateData = "QQ==" },
                new BioTemplate { UserID = 1, BadgeNumber = "1001", TemplateNO = 1, ValidFlag = "1", IsDuress = "1", Version = "5", DataFormat = 0, TemplateData = "Qg==" } };
            // Face5 is written as Type=2. Version "5.8" gives MajorVer 5 and MinorVer 8, and "5"
            // gives MinorVer 0. Duress follows IsDuress, and Index stays 0 when TemplateNOIndex is
            // unset.
            Assert.Equal(2, udisk.ExportBioTemplateData(bio, BioTemplateType.Face5, dir, new Machines()));
            Assert.Equal("Pin=1001\tNo=0\tIndex=0\tValid=1\tDuress=0\tType=2\tMajorVer=5\tMinorVer=8\tFormat=0\tTmp=QQ==\r\n"
                + "Pin=1001\tNo=1\tIndex=0\tValid=1\tDuress=1\tType=2\tMajorVer=5\tMinorVer=0\tFormat=0\tTmp=Qg==\r\n",
                File.ReadAllText(Path.Combine(dir.FullName, "biotemplate.dat")));
        }

        [Fact]
        public void ImportsAttendanceFile()
        {
            string file = Path.Combine(dir.FullName, "1_attlog.dat");
            File.WriteAllText(file, "1\t2024-01-02 08:00:00\t1\t0\t1\t0\r\n2\t2024-01-02 17:30:00\t1\t1\t15\t0\r\n"
                + "3\t2024-01-03 09:00:00\t1\t7\t0\t0\r\nbroken line\r\n");

            List<ObjTransAction> read;
            // The broken line is skipped, so only three records are returned.
            Assert.Equal(3, udisk.ImportTransaction(file, out read, new Machines { UserExtFmt = 0 }));
            // With UserExtFmt 0 the raw verify codes 1, 15 and 0 become other Verified values, and
            // state codes 0, 1 and 7 become 0, 17 and 114. Every record gets DoorID 1.
            Assert.Equal(new[] { "1:2024-01-02 08:00:00:0:Password:Normal", "2:2024-01-02 17:30:00:17:Unkhow:Normal", "3:2024-01-03 09:00:00:114:Fingerprint:Unlock_By_Fingerprint" },
                read.Select(t => string.Join(":", t.Pin, t.Time_second, t.InOutState, t.Verified, t.EventType)));
            Assert.All(read, t => Assert.Equal("1", t.DoorID));

            udisk.ImportTransaction(file, out read, new Machines { UserExtFmt = 1 });
            // With UserExtFmt 1 the verify codes stay exactly as written in the file.
            Assert.Equal(new[] { 1, 15, 0 }, read.Select(t => (int)t.Verified));
        }

        [Fact]
        public void InitializesFilesForFingerprintAlgorithms10And9()
        {
            // Separate subfolders keep the file sets of the two algorithm versions from mixing.
            DirectoryInfo fp10 = dir.CreateSubdirectory("fp10"), fp9 = dir.CreateSubdirectory("fp9");
            Assert.True(udisk.InitializeFiles(fp10, new Machines { FpVersion = 10 }));
            Assert.True(udisk.InitializeFiles(fp9, new Machines { FpVersion = 9 }));
            // Ordinal sorting makes the comparison independent of the order the file system lists
            // files in. Only the fingerprint files differ between the two versions.
            Assert.Equal(new[] { "biotemplate.dat", "ssrface.dat", "template.fp10", "template.fp10.1", "user.dat" },
                fp10.GetFiles().Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(new[] { "biotemplate.dat", "ssrface.dat", "template.dat", "user.dat" },
                fp9.GetFiles().Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
        }
    }
}
