using System.Reflection;
using System.Windows.Forms;
using OBMEVAN.Access.system;
using OBMEVAN.ConfigManager;
using OBMEVAN.Tests.Support;
using Xunit;

namespace OBMEVAN.Tests.AccessSystem
{
    [Collection("SqlServer")]
    public class SetDatabaseTests
    {
        private readonly string connection;

        public SetDatabaseTests(SqlServerFixture server)
        {
            connection = server.UseNewDatabase();
            AppSite.Instance.SetNodeValue("Language", "en");
            AppSite.Instance.SetNodeValue("NeedSync2ZKTime", "0");
            // Program.IsRestart is static and outlives each test, so it is reset here.
            ProgramIsRestart = false;
        }

        private static bool ProgramIsRestart
        {
            get { return (bool)RestartField.GetValue(null); }
            set { RestartField.SetValue(null, value); }
        }

        private static FieldInfo RestartField
        {
            // Program is found by name, and GetField without binding flags finds only public
            // fields. Renaming Program or IsRestart, or making the field non-public, breaks these
            // tests at run time, not at build time.
            get { return typeof(LoginNew).Assembly.GetType("OBMEVAN.Access.system.Program").GetField("IsRestart"); }
        }

        /// <summary>
        /// Opens the login window, clicks "Set Database" and answers the dialogs with the steps.
        /// </summary>
        private static LoginNew SetDatabase(params System.Action<Form>[] steps)
        {
            LoginNew form = new LoginNew();
            form.Show();
            SetDatabase(form, steps);
            return form;
        }

        private static void SetDatabase(LoginNew form, params System.Action<Form>[] steps)
        {
            LinkLabel link = Ui.Field<LinkLabel>(form, "linlab_DataBase");
            // OnLinkClicked is protected, so it is invoked by reflection to raise LinkClicked as a
            // click would. The label needs at least one link.
            Ui.Answer(() => typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }), steps);
        }

        private static System.Action<Form> Choose(string database)
        {
            return dialog =>
            {
                Assert.IsType<DataConfigSet>(dialog);
                Ui.Find<RadioButton>(dialog, database).Checked = true;
                Ui.Click(dialog, "btnOK");
            };
        }

        private static System.Action<Form> Enter(params string[] namesAndTexts)
        {
            return dialog =>
            {
                // The arguments come in pairs of control name and text. An odd count throws
                // IndexOutOfRangeException.
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    Ui.Find<TextBox>(dialog, namesAndTexts[i]).Text = namesAndTexts[i + 1];
                }
                Ui.Click(dialog, "btnOK");
            };
        }

        private static void Refused(Form messageBox)
        {
            Assert.True(Ui.IsMessageBox(messageBox));
            messageBox.Close();
        }

        private static void StillOpenThenCancel(Form dialog)
        {
            Assert.True(dialog.Visible);
            Ui.Click(dialog, "btnCancel");
        }

        [Fact]
        public void MovingFromSqlServerToAccessSavesTheAccessConnectionSetsTheSyncFlagAndClosesTheWindow()
        {
            LoginNew form = SetDatabase(Choose("rbAccess"), Enter("txtPath", "/data/door.mdb"));
            Assert.True(form.IsDisposed);
            Assert.Equal("Access", AppSite.Instance.GetNodeValueByName("DataType"));
            Assert.Equal("provider=Microsoft.Jet.OLEDB.4.0;data source=/data/door.mdb", AppSite.Instance.GetNodeValueByName("ConnectionString"), true);
            Assert.Equal("1", AppSite.Instance.GetNodeValueByName("NeedSync2ZKTime"));
            Assert.True(ProgramIsRestart);
        }

        [Fact]
        public void StayingOnSqlServerSetsTheSyncFlagForAnotherServerButNotForAnotherDatabaseOnly()
        {
            // This assumes the connection string starts with "Data Source=". For example, "Data
            // Source=host;Initial Catalog=x" gives "host".
            string server = connection.Split(';')[0].Replace("Data Source=", "");
            LoginNew form = SetDatabase(Choose("rbSqlServer"), Enter("txtServer", server, "txtDatabase", "other", "txtUser", "sa", "txtPassword", "sa"));
            Assert.True(form.IsDisposed);
            Assert.Contains("initial catalog=other", AppSite.Instance.GetNodeValueByName("ConnectionString"), System.StringComparison.OrdinalIgnoreCase);
            // The server is the same and only the database differs, so the flag stays at the "0"
            // set in the constructor.
            Assert.Equal("0", AppSite.Instance.GetNodeValueByName("NeedSync2ZKTime"));

            SetDatabase(Choose("rbSqlServer"), Enter("txtServer", "backup-host", "txtDatabase", "other", "txtUser", "sa", "txtPassword", "sa"));
            Assert.Equal("1", AppSite.Instance.GetNodeValueByName("NeedSync2ZKTime"));
            Assert.Equal("SqlServer", AppSite.Instance.GetNodeValueByName("DataType"));
        }

        [Fact]
        public void CancellingChangesNothing()
        {
            using (LoginNew form = SetDatabase(dialog => Ui.Click(dialog, "btnCancel")))
            {
                SetDatabase(form, Choose("rbAccess"), dialog => Ui.Click(dialog, "btnCancel"));
                Assert.True(form.Visible);
            }
            // Both cancels, including the one after choosing Access, must leave the saved
            // connection untouched.
            Assert.Equal(connection, AppSite.Instance.GetNodeValueByName("ConnectionString"));
            Assert.Equal("SqlServer", AppSite.Instance.GetNodeValueByName("DataType"));
            Assert.False(ProgramIsRestart);
        }

        [Fact]
        public void AnEmptyPathOrServerIsRefusedAndTheDialogStaysOpen()
        {
            // Each refusal is followed by a check that the entry dialog is still open before
            // cancelling.
            using (SetDatabase(Choose("rbAccess"), Enter("txtPath", ""), Refused, StillOpenThenCancel))
            using (SetDatabase(Choose("rbSqlServer"), Enter("txtServer", "", "txtDatabase", "access"), Refused, StillOpenThenCancel))
            {
            }
            Assert.Equal(connection, AppSite.Instance.GetNodeValueByName("ConnectionString"));
            Assert.False(ProgramIsRestart);
        }
    }
}
