using System.ComponentModel;
using System.Data;
using OBMEVAN.Data.DAL;
using OBMEVAN.Data.SqlDbDAL;
using OBMEVAN.Tests.Support;
using Xunit;

namespace OBMEVAN.Tests.Data
{
    [Collection("SqlServer")]
    public class SqlServerDataTests
    {
        private readonly SqlServerFixture server;

        public SqlServerDataTests(SqlServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void LevelDataClassGetListJoinsLevelsTimeSegmentsAndUsers()
        {
            server.UseNewDatabase();
            // The check creates the tables the inserts need. BackgroundWorker.ReportProgress
            // throws when WorkerReportsProgress is false.
            DatabaseUpdate.CheckAndUpdateDB3(new BackgroundWorker { WorkerReportsProgress = true });
            SqlServerFixture.Insert("acc_timeseg", "timeseg_name", "Office hours");
            // The ids 1 and 2 below rely on identity columns of the new database numbering rows
            // from 1 in insertion order.
            SqlServerFixture.Insert("acc_levelset", "level_name, level_timeseg_id", "Main door", 1);
            SqlServerFixture.Insert("UserInfo", "Badgenumber, Name", "101", "Ann");
            SqlServerFixture.Insert("UserInfo", "Badgenumber, Name", "102", "Bo");
            SqlServerFixture.Insert("acc_levelset_emp", "acclevelset_id, employee_id", 1, 1);
            SqlServerFixture.Insert("acc_levelset_emp", "acclevelset_id, employee_id", 1, 2);

            DataTable all = new LevelDataClassDal().GetList("").Tables[0];
            Assert.Equal(2, all.Rows.Count);
            Assert.Equal("Main door", all.Rows[0]["level_name"].ToString());
            Assert.Equal("Office hours", all.Rows[0]["timeseg_name"].ToString());

            // The filter is SQL text on the joined query; an empty string gives all rows.
            DataTable one = new LevelDataClassDal().GetList("USERINFO.Badgenumber='102'").Tables[0];
            Assert.Equal("Bo", one.Rows[0]["Name"].ToString());
            Assert.Single(one.Rows);
        }
    }
}
