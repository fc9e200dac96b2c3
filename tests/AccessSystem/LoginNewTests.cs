using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LorriNo;
using OBMEVAN.Access.system;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Tests.Support;
using OBMEVAN.Utils;
using Xunit;

namespace OBMEVAN.Tests.AccessSystem
{
    /// <summary>
    /// Classes in one xUnit collection never run in parallel and share the fixture. That matters
    /// because AppSite.Instance and the database connection are process-wide.
    /// </summary>
    [Collection("SqlServer")]
    public class LoginNewTests
    {
        private readonly SqlServerFixture server;

        public LoginNewTests(SqlServerFixture server)
        {
            this.server = server;
            // xUnit builds a new instance of the class for each test, so this setup runs before
            // every test.
            server.UseNewDatabase();
            // English texts make the message box caption "Warning", which the Warning helper
            // asserts.
            AppSite.Instance.SetNodeValue("Language", "en");
            AppSite.Instance.SetNodeValue("SaveFlag", "false");
            // The title test asserts a background image, so a logo file is expected next to the
            // test binaries.
            AppSite.Instance.SetNodeValue("LogoPath", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.bmp"));
        }

        /// <summary>
        /// Opens the login window as Program does; it returns once the database check has ended.
        /// </summary>
        private static LoginNew Open()
        {
            LoginNew form = new LoginNew();
            form.Show();
            return form;
        }

        private static void SignIn(LoginNew form, string name, string password, bool remember, params Action<Form>[] answers)
        {
            Ui.Field<TextEdit>(form, "user_id").Text = name;
            Ui.Field<TextEdit>(form, "pass_word").Text = password;
            Ui.Field<CheckBox>(form, "check_save").Checked = remember;
            // The answers handle, in order, the windows that the click opens.
            Ui.Answer(() => Ui.Field<Button>(form, "Login").PerformClick(), answers);
        }

        private static void Warning(Form messageBox)
        {
            Assert.True(Ui.IsMessageBox(messageBox));
            Assert.Equal("Warning", messageBox.Text);
            messageBox.Close();
        }

        [Fact]
        public void WindowShowsTheSettingsCaptionLogoLayoutAndTextAlignmentAndEnablesLoginAfterTheCheck()
        {
            AppSite.Instance.SetNodeValue("Caption", "Front door");
            AppSite.Instance.SetNodeValue("ImagePosition", "2");
            AppSite.Instance.SetNodeValue("TextPosition", "4");
            using (LoginNew form = Open())
            {
                TitlePanel title = Ui.Field<TitlePanel>(form, "pnlTitle");
                Assert.Equal("Front door", form.Text);
                Assert.Equal("Front door", title.Caption);
                Assert.NotNull(title.BackgroundImage);
                Assert.Equal(ImageLayout.Stretch, title.BackgroundImageLayout);
                Assert.Equal(ContentAlignment.TopLeft, title.TextAlign);
                Assert.True(Ui.Field<Button>(form, "Login").Enabled);
            }
        }

        [Fact]
        public void CheckCreatesTheTablesOfAnEmptyDatabaseAndLeavesExistingOnesAsTheyAre()
        {
            // The table and its row exist before Open, so the check meets an existing table and
            // must leave both alone.
            DbHelperSQL.ExecuteSql("create table operators (id int identity(1,1) primary key, [name] nvarchar(50), [password] nvarchar(50))");
            SqlServerFixture.Insert("operators", "[name], [password]", "keeper", "k");
            using (Open())
            {
            }
            foreach (string table in new[] { "UserInfo", "BioTemplate", "acc_timeseg", "acc_levelset", "acc_levelset_emp" })
            {
                // Each table the check creates must exist, or the query fails, and must be empty.
                Assert.Equal(0, DbHelperSQL.Query("select * from " + table).Tables[0].Rows.Count);
            }
            DataTable operators = DbHelperSQL.Query("select [name] from operators").Tables[0];
            Assert.Single(operators.Rows);
            Assert.Equal("keeper", operators.Rows[0]["name"]);
        }

        [Fact]
        public void SigningInAsTheShippedOperatorClosesTheWindowAndRememberMeRestoresTheNextOne()
        {
            LoginNew form = Open();
            SignIn(form, "admin", "admin", true);
            Assert.True(form.IsDisposed);
            Assert.Equal("true", AppSite.Instance.GetNodeValueByName("SaveFlag"));
            Assert.Equal("admin", AppSite.Instance.GetNodeValueByName("username"));
            string stored = AppSite.Instance.GetNodeValueByName("password");
            // The remembered password is not stored as typed; it must decrypt back to the typed
            // one.
            Assert.NotEqual("admin", stored);
            Assert.Equal("admin", Rijndael.Instatnce.Decrypt(stored));

            // A second window must show the remembered name, password and check box.
            using (LoginNew next = Open())
            {
                Assert.Equal("admin", Ui.Field<TextEdit>(next, "user_id").Text);
                Assert.Equal("admin", Ui.Field<TextEdit>(next, "pass_word").Text);
                Assert.True(Ui.Field<CheckBox>(next, "check_save").Checked);
            }
        }

        [Fact]
        public void WrongPasswordOrEmptyNameIsRefusedWithAWarningAndTheWindowStaysOpen()
        {
            using (LoginNew form = Open())
            {
                SignIn(form, "admin", "wrong", false, Warning);
                Assert.True(form.Visible);
                SignIn(form, "", "admin", false, Warning);
                Assert.True(form.Visible);
                // Neither sign-in succeeded and "remember" was off, so the flag set in the
                // constructor stays "false".
                Assert.Equal("false", AppSite.Instance.GetNodeValueByName("SaveFlag"));
            }
        }

        [Fact]
        public void SignInLinksEachBioTemplateToTheUserWithItsBadgeNumber()
        {
            using (LoginNew form = Open())
            {
                // The rows are inserted after Open, so the tables already exist. Linking can
                // therefore only happen on sign-in.
                SqlServerFixture.Insert("UserInfo", "Badgenumber, Name", "201", "Ann");
                SqlServerFixture.Insert("UserInfo", "Badgenumber, Name", "305", "Bo");
                // The templates are inserted in the opposite badge order to the users, so linking
                // by row position would fail the check below.
                SqlServerFixture.Insert("BioTemplate", "BadgeNumber", "305");
                SqlServerFixture.Insert("BioTemplate", "BadgeNumber", "201");
                SignIn(form, "admin", "admin", false);
            }
            DataTable links = DbHelperSQL.Query("select BioTemplate.UserID, UserInfo.USERID as Expected from BioTemplate "
                + "inner join UserInfo on BioTemplate.BadgeNumber = UserInfo.Badgenumber").Tables[0];
            Assert.Equal(2, links.Rows.Count);
            foreach (DataRow row in links.Rows)
            {
                Assert.Equal(row["Expected"].ToString(), row["UserID"].ToString());
            }
        }

        [Fact]
        public void LocalisedWindowShowsTheTextsOfItsLanguage()
        {
            AppSite.Instance.SetNodeValue("Language", "zh");
            using (LoginNew form = Open())
            {
                Assert.Equal("登录", Ui.Field<Button>(form, "Login").Text);
                Assert.Equal("记住密码", Ui.Field<CheckBox>(form, "check_save").Text);
                Assert.Equal("设置数据库", Ui.Field<LinkLabel>(form, "linlab_DataBase").Text);
            }
        }
    }
}
