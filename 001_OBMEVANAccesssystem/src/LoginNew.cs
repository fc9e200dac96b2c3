/*
 * Runs the login window: at load it fills saved credentials and title-panel appearance from
 * AppSite nodes, then disables the Login button while a BackgroundWorker runs
 * DatabaseUpdate.CheckAndUpdateDB3 behind a wait prompt, and re-enables it when that work ends
 * without error. DatabaseUpdate's CheckStart and CheckFinished events also toggle the button, but
 * only while the form is visible. Login_Click passes the typed name and password to
 * LoginHelper.Login, refreshes BioTemplate user ids, and on success saves or clears the
 * remember-me settings and closes the form. The Set Database link lets the user choose Access or
 * SQL Server settings and sets a sync flag when the database changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunisoft.IrisSkin;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Model;
using OBMEVAN.Utils;
using LorriNo;

namespace OBMEVAN.Access.system
{
    public partial class LoginNew : FormWithControlBox
    {
        /// <summary>
        /// Built in the constructor from the skin stream held by the InitializeComponent skin item;
        /// with SkinFormOnly set, only forms are skinned.
        /// </summary>
        private SkinEngine skinEngine1;

        public static bool SelectDatabaseExits = false;

        public LoginNew()
        {
            InitializeComponent();
            // Subscribed before the form is shown, so check events raised during the load-time
            // update already reach the handlers; those handlers return early until the form is
            // visible.
            DatabaseUpdate.CheckStart += DatabaseUpdate_CheckStart;
            DatabaseUpdate.CheckFinished += DatabaseUpdate_CheckFinished;

            // 换肤
            try
            {
                // Any exception while configuring the skin is swallowed, so the login form still
                // opens, just without the skin.
                skinEngine1 = new SkinEngine();
                skinEngine1.__DrawButtonFocusRectangle = true;
                skinEngine1.AddtionalBuiltInSkins.Add(ZKAccessSkin);
                skinEngine1.DisabledButtonTextColor = System.Drawing.Color.Gray;
                skinEngine1.DisabledMenuFontColor = System.Drawing.SystemColors.GrayText;
                skinEngine1.InactiveCaptionColor = System.Drawing.SystemColors.InactiveCaptionText;
                skinEngine1.SerialNumber = "";
                skinEngine1.SkinFile = null;
                skinEngine1.SkinFormOnly = true;
                skinEngine1.SkinStream = ZKAccessSkin.SkinSteam;
                // Captions for the system menu's close, maximize/restore and minimize items come
                // from ShowMsgInfos by key, with the literal as the second argument.
                skinEngine1.ResSysMenuClose = ShowMsgInfos.GetInfo("Close", "关闭(&C)");
                skinEngine1.ResSysMenuMax = ShowMsgInfos.GetInfo("MaximizeOrRestor", "最大化/还原(&X)");
                skinEngine1.ResSysMenuMin = ShowMsgInfos.GetInfo("Minimize", "最小化(&N)");
            }
            catch (Exception)
            {
            }
            // Runs after skin setup so localized texts apply to the fully built form; AcceptButton
            // is then set again so Enter triggers Login_Click.
            initLang.LocaleForm(this, this.Name);
            this.AcceptButton = this.Login;
        }

        /// <summary>
        /// “登录”按钮事件.
        /// </summary>
        private void Login_Click(object sender, EventArgs e)
        {
            try
            {
                // Enter reaches this handler through AcceptButton, so this return keeps a login
                // from going through while the database check still has the button disabled.
                if (!this.Login.Enabled)
                {
                    return;
                }
                string name = this.user_id.Text;
                string psw = this.pass_word.Text;
                // Name and password go to LoginHelper exactly as typed; the result is only acted
                // on after the BioTemplate step below.
                bool ok = LoginHelper.Login(name, psw);

                // Runs on every attempt, whether or not the login succeeded: each BioTemplate row
                // whose BadgeNumber matches a UserInfo row gets that user's UserID, using Access
                // or SQL Server syntax to match the configured DataType. Other types skip it, and
                // errors are ignored so they never block the login result.
                try
                {
                    switch (AppSite.Instance.DataType)
                    {
                        case DataType.Access:
                            DbHelperOleDb.ExecuteSql("update BioTemplate inner join userinfo on BioTemplate.BadgeNumber = UserInfo.BadgeNumber "
                                + "set BioTemplate.userid= userinfo.userid where BioTemplate.BadgeNumber = UserInfo.BadgeNumber");
                            break;
                        case DataType.SqlServer:
                            DbHelperSQL.ExecuteSql("update BioTemplate set UserID=UserInfo.UserID from BioTemplate inner join UserInfo "
                                + "on BioTemplate.BadgeNumber = UserInfo.BadgeNumber");
                            break;
                        default:
                            break;
                    }
                }
                catch
                {
                }

                // On failure the form stays open with its fields untouched, so the user can retry.
                if (ok)
                {
                    // Checked stores SaveFlag "true", the name, and the password encrypted with
                    // Rijndael, for LoginNew_Load to restore; unchecked only sets SaveFlag "false"
                    // and leaves earlier stored values in place.
                    if (this.check_save.Checked)
                    {
                        string nid = this.user_id.Text;
                        string nps = OBMEVAN.Utils.Rijndael.Instatnce.Encrypt(this.pass_word.Text);
                        AppSite.Instance.SetNodeValue("SaveFlag", "true");
                        AppSite.Instance.SetNodeValue("username", nid);
                        AppSite.Instance.SetNodeValue("password", nps);
                    }
                    else
                    {
                        AppSite.Instance.SetNodeValue("SaveFlag", "false");
                    }

                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception from login or from saving settings is shown as a warning and
                // written to the system log; the form stays open.
                SysDialogs.ShowWarningMessage(ex.Message);
                SysLogServer.WriteLog(ex.Message);
            }
        }

        #region 登录窗口

        /// <summary>
        /// 窗口加载.
        /// </summary>
        private void LoginNew_Load(object sender, EventArgs e)
        {
            string imgPath = AppSite.Instance.GetNodeValueByName("LogoPath");
            string imgalignment;
            string textalignment = AppSite.Instance.GetNodeValueByName("TextPosition");
            string captiontext;
            imgalignment = AppSite.Instance.GetNodeValueByName("ImagePosition");
            captiontext = AppSite.Instance.GetNodeValueByName("Caption");
            // Both sides are upper-cased, so "True" or "TRUE" also count as saved.
            string saveflag = AppSite.Instance.GetNodeValueByName("SaveFlag");

            if ("true".ToUpper() == saveflag.ToUpper())
            {
                try
                {
                    // The password is decrypted and set before the name, so if decryption throws,
                    // both fields keep their empty initial values and Remember Me stays unchecked.
                    this.pass_word.Text = OBMEVAN.Utils.Rijndael.Instatnce.Decrypt(AppSite.Instance.GetNodeValueByName("password"));
                    this.user_id.Text = AppSite.Instance.GetNodeValueByName("username");
                    this.check_save.Checked = true;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                this.check_save.Checked = false;
                this.user_id.Text = "";
                this.pass_word.Text = "";
            }
            this.Text = captiontext;

            try
            {
                // Logo loading and both alignment switches share one try. A missing or unreadable
                // LogoPath file therefore shows a message, logs it, and leaves the title panel's
                // layout and text alignment at their InitializeComponent values.
                Image image = Image.FromFile(imgPath);
                pnlTitle.BackgroundImage = image;
                // ImagePosition codes 0 to 4 map to None, Center, Stretch, Tile and Zoom; any
                // other value keeps the Center layout set in InitializeComponent.
                switch (imgalignment)
                {
                    case "0":
                        {
                            pnlTitle.BackgroundImageLayout = ImageLayout.None;
                            break;
                        }
                    case "1":
                        {
                            pnlTitle.BackgroundImageLayout = ImageLayout.Center;
                            break;
                        }
                    case "2":
                        {
                            pnlTitle.BackgroundImageLayout = ImageLayout.Stretch;
                            break;
                        }
                    case "3":
                        {
                            pnlTitle.BackgroundImageLayout = ImageLayout.Tile;
                            break;
                        }
                    case "4":
                        {
                            pnlTitle.BackgroundImageLayout = ImageLayout.Zoom;
                            break;
                        }
                }
                // TextPosition codes 0 to 8 run through the middle, top and bottom rows, each
                // ordered center, left, right; for example "5" gives TopRight and "7" gives
                // BottomLeft. Other values leave the alignment unchanged.
                switch (textalignment)
                {
                    case "0":
                        {
                            pnlTitle.TextAlign = ContentAlignment.MiddleCenter;
                            break;
                        }
                    case "1":
                        {
                            pnlTitle.TextAlign = ContentAlignment.MiddleLeft;
                            break;
                        }
                    case "2":
                        {
                            pnlTitle.TextAlign = ContentAlignment.MiddleRight;
                            break;
                        }
                    case "3":
                        {
                            pnlTitle.TextAlign = ContentAlignment.TopCenter;
                            break;
                        }
                    case "4":
                        {
                            pnlTitle.TextAlign = ContentAlignment.TopLeft;
                            break;
                        }
                    case "5":
                        {
                            pnlTitle.TextAlign = ContentAlignment.TopRight;
                            break;
                        }
                    case "6":
                        {
                            pnlTitle.TextAlign = ContentAlignment.BottomCenter;
                            break;
                        }
                    case "7":
                        {
                            pnlTitle.TextAlign = ContentAlignment.BottomLeft;
                            break;
                        }
                    case "8":
                        {
                            pnlTitle.TextAlign = ContentAlignment.BottomRight;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                SysLogServer.WriteLog(ex.Message);
            }

            this.user_id.Focus();
            // Login stays disabled until the database check completes;
            // UpdateDBbackgroundeWorker_RunWorkerCompleted re-enables it.
            this.Login.Enabled = false;

            // Handlers are attached before RunWorkerAsync so completion cannot be missed; the
            // worker is then passed to WaitForm, which shows its prompt while the work runs.
            BackgroundWorker UpdateDBbackgroundeWorker = new BackgroundWorker();
            UpdateDBbackgroundeWorker.RunWorkerCompleted += UpdateDBbackgroundeWorker_RunWorkerCompleted;
            UpdateDBbackgroundeWorker.DoWork += UpdateDBbackgroundeWorker_DoWork;
            UpdateDBbackgroundeWorker.RunWorkerAsync();
            WaitForm.Instance.ShowPromptInfo(UpdateDBbackgroundeWorker);
        }

        private void UpdateDBbackgroundeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // WorkerReportsProgress is set on the running worker before CheckAndUpdateDB3 receives
            // it, because a BackgroundWorker throws on ReportProgress when that flag is false.
            var worker = sender as BackgroundWorker;
            worker.WorkerReportsProgress = true;
            DatabaseUpdate.CheckAndUpdateDB3(worker);
        }

        private void UpdateDBbackgroundeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error only shows its message and leaves Login disabled, so no sign-in happens
            // after a failed update; cancelled and normal completion both enable the button.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (e.Cancelled)
            {
                this.Login.Enabled = true;
            }
            else
            {
                this.Login.Enabled = true;
            }
        }

        /// <summary>
        /// Returns at once while the form is hidden, so it only toggles the button the user can
        /// see. Off the UI thread it re-enters itself through Invoke; on the UI thread the
        /// change is still queued through Invoke. Exceptions, for example from a form disposed
        /// between the check and the call, are ignored.
        /// </summary>
        private void DatabaseUpdate_CheckStart(object sender, EventArgs e)
        {
            try
            {
                if (!IsDisposed)
                {
                    if (this.IsDisposed || !this.Visible) return;
                    if (this.InvokeRequired)
                    {
                        MethodInvoker method = () => this.DatabaseUpdate_CheckStart(sender, e);
                        this.Invoke(method);
                    }
                    else this.Invoke((EventHandler)delegate
                    {
                        this.Login.Enabled = false;
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Counterpart of DatabaseUpdate_CheckStart, with the same visibility, thread and disposal
        /// handling, but it enables the Login button when a check finishes.
        /// </summary>
        private void DatabaseUpdate_CheckFinished(object sender, EventArgs e)
        {
            try
            {
                if (!IsDisposed)
                {
                    if (this.IsDisposed || !this.Visible) return;
                    if (this.InvokeRequired)
                    {
                        MethodInvoker method = () => this.DatabaseUpdate_CheckFinished(sender, e);
                        this.Invoke(method);
                    }
                    else this.Invoke((EventHandler)delegate
                    {
                        this.Login.Enabled = true;
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        private void linlab_DataBase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // These locals capture the current connection's address parts before any dialog
                // runs, so they can be compared with the new settings afterwards.
                string databasePath = "";
                string databaseName = "";
                string ServerAddress = "";
                string faceID = "";
                bool Trusted_Connection = false;
                DataType oldType = AppSite.Instance.DataType;
                switch (oldType)
                {
                    case DataType.Access:
                        // Access yields only a server address and a path; SQL Server also yields
                        // the trusted-connection flag, faceID and database name. Other data types
                        // leave every value empty.
                        DbHelperOleDb.GetDatabaseAddress(DbHelperOleDb.connectionString, ref ServerAddress, ref databasePath);
                        break;
                    case DataType.SqlServer:
                        DbHelperSQL.GetDatabaseAddress(DbHelperSQL.connectionString, out Trusted_Connection, out faceID, out ServerAddress, out databaseName, out databasePath);
                        break;
                    default:
                        break;
                }

                DataConfigSet frm = new DataConfigSet();
                frm.TopMost = true;
                frm.ShowDialog();
                // DataConfigSet's DataType 1 opens the Access settings and 2 opens the SQL Server
                // settings; any other value ends here with nothing changed.
                if (frm.DataType == 1)
                {
                    AccessSet acc = new AccessSet();
                    acc.TopMost = true;
                    acc.ShowDialog();
                    // Only a confirmed dialog with Program.IsRestart set goes further. Switching
                    // from another data type always sets NeedSync2ZKTime to "1", and the form then
                    // closes either way.
                    if (acc.IsOk && Program.IsRestart)
                    {
                        if (oldType != DataType.Access)
                        {
                            AppSite.Instance.SetNodeValue("NeedSync2ZKTime", "1");
                        }
                        else
                        {
                            string s1 = "";
                            string s2 = "";
                            // The new address is parsed from the ConnectionString node and
                            // compared ignoring case, so "Srv" and "SRV" count as the same server
                            // and no flag is set.
                            DbHelperOleDb.GetDatabaseAddress(AppSite.Instance.GetNodeValueByName("ConnectionString"), ref s1, ref s2);
                            if (s1.ToLower() != ServerAddress.ToLower())
                            {
                                AppSite.Instance.SetNodeValue("NeedSync2ZKTime", "1");
                            }
                        }
                        this.Close();
                    }
                }
                else if (frm.DataType == 2)
                {
                    SqlServerSet sql = new SqlServerSet();
                    sql.TopMost = true;
                    sql.ShowDialog();
                    if (sql.IsOk && Program.IsRestart)
                    {
                        if (oldType != DataType.SqlServer)
                        {
                            AppSite.Instance.SetNodeValue("NeedSync2ZKTime", "1");
                        }
                        else
                        {
                            string s1 = "";
                            string s2 = "";
                            string s3 = "";
                            string s4 = "";
                            bool s5 = false;
                            // The out arguments follow the earlier call's order, so s5, s4, s2, s3
                            // and s1 receive the trusted flag, faceID, server address, database
                            // name and path. Only server address and faceID are compared, both
                            // ignoring case.
                            DbHelperSQL.GetDatabaseAddress(AppSite.Instance.GetNodeValueByName("ConnectionString"), out s5, out s4, out s2, out s3, out s1);
                            if (s2.ToLower() != ServerAddress.ToLower() || s4.ToLower() != faceID.ToLower())
                            {
                                AppSite.Instance.SetNodeValue("NeedSync2ZKTime", "1");
                            }
                        }
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from reading addresses or from the dialogs are shown as a warning; unlike
                // in Login_Click, they are not logged.
                SysDialogs.ShowWarningMessage(ex.Message);
            }
        }

        #endregion
    }
}
