/*
 * Tests BioTemplateDal against the device server in a TestApplication register. Each test starts
 * from an emptied device, writes rows with Add, and checks them through GetList, GetAllCount and
 * Delete. Template makes predictable rows. Key flattens every compared field into one string, so
 * whole lists can be compared in order. The last test checks that ComTokenManager returns one
 * shared token per port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.MachinesManager;
using OBMEVAN.MachinesManager.Data;
using Xunit;

namespace OBMEVAN.Tests.MachinesManager
{
    /// <summary>The caller's service register, as the program hands one to the library.</summary>
    public class TestApplication : IApplication
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        /// <summary>
        /// Returns null for a type never registered, because TryGetValue leaves the out value at
        /// its default.
        /// </summary>
        public object GetService(Type serviceType) { object s; services.TryGetValue(serviceType, out s); return s; }
        public void AddService(Type serviceType, object service) { services[serviceType] = service; }
    }

    /// <summary>Device templates through BioTemplateDal, its DevServer and the stand-in device.</summary>
    public class BioTemplateDalTests
    {
        private readonly TestApplication app = new TestApplication();
        private readonly BioTemplateDal dal;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own register and DAL.
        /// DevInfo is set after the DAL is built, because only BioTemplateDal's constructor can
        /// have put the server into the empty register.
        /// </summary>
        public BioTemplateDalTests()
        {
            dal = new BioTemplateDal(app);
            ((IDeviceServer)app.GetService(typeof(IDeviceServer))).DevInfo =
                new Machines { ConnectType = 1, IP = "127.0.0.1", Port = 4370, CommPassword = "" };
            // Empties the device so that each test's counts and lists see only the rows that test
            // added.
            dal.Delete();
        }

        private static ObjBioTemplate Template(int pin, int no)
        {
            // The payload bytes run upward from pin*7+no: pin 5, no 6 gives 41 to 70. The byte
            // cast wraps larger values.
            byte[] tmp = Enumerable.Range(0, 30).Select(i => (byte)(pin * 7 + no + i)).ToArray();
            return new ObjBioTemplate { Pin = pin.ToString(), Valid = 1, Type = 1, MajorVer = 10, No = no, Index = 0, Tmp = Convert.ToBase64String(tmp) };
        }

        private static string Key(ObjBioTemplate t)
        {
            // Template leaves Duress, MinorVer and Format at their defaults, but the key includes
            // them, so they must also come back unchanged.
            return string.Join("|", t.Pin, t.Valid, t.Duress, t.Type, t.MajorVer, t.MinorVer, t.Format, t.No, t.Index, t.Tmp);
        }

        [Fact]
        public void AddsOneTemplateAndReadsItBack()
        {
            ObjBioTemplate sent = Template(5, 6);
            Assert.Equal(0, dal.Add(sent));

            int ret = -1;
            List<ObjBioTemplate> read = dal.GetList(ref ret);
            Assert.Equal(1, ret);
            Assert.Equal(Key(sent), Key(Assert.Single(read)));
            Assert.Equal(1, dal.GetAllCount());
        }

        [Fact]
        public void AddsManyPastOneBatchAndFiltersThem()
        {
            // 2500 rows go up in batches of 1001, 1000 and 499; read back they pass 100,000 bytes,
            // so GetList decodes them in chunks.
            List<ObjBioTemplate> sent = Enumerable.Range(0, 2500).Select(i => Template(i / 2 + 1, i % 2)).ToList();
            Assert.Equal(0, dal.Add(sent));
            Assert.Equal(2500, dal.GetAllCount());

            int ret = -1;
            Assert.Equal(sent.Select(Key), dal.GetList(ref ret).Select(Key));
            Assert.Equal(2500, ret);

            // Pins come from i/2+1, so Pin=7 matches only i=12 and i=13, which are the rows with
            // No 0 and No 1.
            List<ObjBioTemplate> pin7 = dal.GetList("Pin=7", "", BioTemplateType.Finger9, ref ret);
            Assert.Equal(sent.Where(t => t.Pin == "7").Select(Key), pin7.Select(Key));
            Assert.Equal(2, dal.GetAllCount("Pin=7", ""));
        }

        [Fact]
        public void DeletesByPinByListAndAll()
        {
            int ret = -1;
            dal.Add(Enumerable.Range(0, 8).Select(i => Template(i / 2 + 1, i % 2)).ToList());

            Assert.Equal(0, dal.Delete(new ObjBioTemplate { Pin = "1" }));
            Assert.Equal(6, dal.GetAllCount());
            // Only pin 4 rows remain afterwards, so the empty model is skipped and Template(3, 0)
            // also removes pin 3's No 1 row: listed rows delete by Pin.
            Assert.Equal(0, dal.Delete(new List<ObjBioTemplate> { Template(2, 0), Template(2, 1), new ObjBioTemplate(), Template(3, 0) }));
            Assert.Equal(new[] { "4", "4" }, dal.GetList(ref ret).Select(t => t.Pin));

            // A list with no Pin must not become the empty condition that deletes everything.
            Assert.Equal(-999, dal.Delete(new List<ObjBioTemplate> { new ObjBioTemplate(), new ObjBioTemplate { Pin = "" } }));
            Assert.Equal(2, dal.GetAllCount());

            Assert.Equal(0, dal.Delete());
            // An empty device gives null rather than an empty list, and ret is 0.
            Assert.Null(dal.GetList(ref ret));
            Assert.Equal(0, ret);
        }

        [Fact]
        public void GetListMakesModelsThroughInitModelWhenNoColumnMatches()
        {
            IDeviceServer device = (IDeviceServer)app.GetService(typeof(IDeviceServer));
            // Rows whose columns match no property still give one model each, with a null Pin.
            device.SetDeviceData("templatev10", "UserCode=5\tState=1\r\nUserCode=6\tState=0\r\n", "");

            int ret = -1;
            List<ObjBioTemplate> read = dal.GetList(ref ret);
            Assert.Equal(2, read.Count);
            Assert.All(read, t => Assert.Null(t.Pin));
        }

        [Fact]
        public void ComTokenManagerGivesOneTokenPerPort()
        {
            // 64 parallel requests alternate between ports 40 and 41. Getting exactly two distinct
            // tokens, each equal to a later call's, shows one token per port.
            ComToken[] tokens = Enumerable.Range(0, 64).AsParallel().Select(i => ComTokenManager.GetComToken(40 + i % 2)).ToArray();
            Assert.Equal(2, tokens.Distinct().Count());
            Assert.Contains(ComTokenManager.GetComToken(40), tokens);
            Assert.Contains(ComTokenManager.GetComToken(41), tokens);
        }
    }
}
