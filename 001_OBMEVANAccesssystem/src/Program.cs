using System;
using System.Windows.Forms;

namespace OBMEVAN.Access.system
{
    static class Program
    {
        /// <summary>
        /// Set when a database setting dialog saved a new database: the login window then closes and
        /// the program starts again on the new settings.
        /// </summary>
        public static bool IsRestart = false;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            do
            {
                IsRestart = false;
                Application.Run(new LoginNew());
            }
            while (IsRestart);
        }
    }
}
