using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using OBMEVAN.Data.DAL;
using OBMEVAN.Data.DBUtility;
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
            DatabaseUpdate.CheckAndUpdateDB3(new BackgroundWorker { WorkerReportsProgress = true });
            DbHelperSQL.ExecuteSql("insert into acc_timeseg (timeseg_name) values ('Office hours')");
            DbHelperSQL.ExecuteSql("insert into acc_levelset (level_name, level_timeseg_id) values ('Main door', 1)");
            DbHelperSQL.ExecuteSql("insert into UserInfo (Badgenumber, Name) values ('101', 'Ann')");
            DbHelperSQL.ExecuteSql("insert into UserInfo (Badgenumber, Name) values ('102', 'Bo')");
            DbHelperSQL.ExecuteSql("insert into acc_levelset_emp (acclevelset_id, employee_id) values (1, 1)");
            DbHelperSQL.ExecuteSql("insert into acc_levelset_emp (acclevelset_id, employee_id) values (1, 2)");

            DataTable all = new LevelDataClassDal().GetList("").Tables[0];
            Assert.Equal(2, all.Rows.Count);
            Assert.Equal("Main door", all.Rows[0]["level_name"].ToString());
            Assert.Equal("Office hours", all.Rows[0]["timeseg_name"].ToString());

            DataTable one = new LevelDataClassDal().GetList("USERINFO.Badgenumber='102'").Tables[0];
            Assert.Equal("Bo", one.Rows[0]["Name"].ToString());
            Assert.Single(one.Rows);
        }

        [Fact]
        public void DbHelperSqlStoresAndReadsWithParametersAndReportsErrors()
        {
            server.UseNewDatabase();
            DbHelperSQL.ExecuteSql("create table doors (id int identity(1,1) primary key, name nvarchar(20), opened int)");
            Assert.Equal(1, DbHelperSQL.ExecuteSql("insert into doors (name, opened) values (@name, @opened)",
                new SqlParameter("@name", "Lobby"), new SqlParameter("@opened", 3)));
            Assert.Equal("3", DbHelperSQL.GetSingle("select opened from doors where name=@name", new SqlParameter("@name", "Lobby")).ToString());
            Assert.True(DbHelperSQL.Exists("select count(1) from doors where name=@name", new SqlParameter("@name", "Lobby")));
            Assert.False(DbHelperSQL.Exists("select count(1) from doors where name=@name", new SqlParameter("@name", "Gate")));
            Assert.Null(DbHelperSQL.GetSingle("select opened from doors where name='Gate'"));
            Assert.Equal("Lobby", DbHelperSQL.Query("select * from doors").Tables[0].Rows[0]["name"]);
            Assert.Throws<SqlException>(() => DbHelperSQL.ExecuteSql("update nosuchtable set x=1"));
        }
    }
}
