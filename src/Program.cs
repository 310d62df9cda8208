/*
 * Entry point: copies an optional API base URL from the app settings into fclass, then runs
 * MDIForm as the main window. The static fields are process-wide state that other code and the
 * tests read and set, such as WA_Token and the message balance MsgBal.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;

namespace DORRORIX
{
    static class Program
    {
        public static string WA_Token;
        public static string WA_HKey;
        public static string[] WA_Channel;
        public static Dictionary<string, string> WA_AutoLogin = new Dictionary<string, string>();
        public static Dictionary<string, int> WA_PerHourMsg = new Dictionary<string, int>();
        public static int MsgBal;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string apiBaseUrl = ConfigurationManager.AppSettings["APIbaseUrl"];
            // With no APIbaseUrl key the setting is null, and fclass keeps the URL it already
            // holds.
            if (apiBaseUrl != null)
            {
                fclass.APIbaseUrl = apiBaseUrl;
            }
            Application.EnableVisualStyles();
            // This must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MDIForm());
        }
    }
}
