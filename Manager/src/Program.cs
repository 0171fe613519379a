/*
 * Entry point of the tray manager. It exits with 2 if another process of the same name is running.
 * Otherwise it loads the shared config to set the culture used by resources and threads, runs
 * MainForm until it closes, shuts the log writer down and returns 0. RegUpdatePairListForFFApp
 * separately writes the current user's save folders to the registry.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave.Util;
using DRAVONOR.Properties;
using Microsoft.Win32;

namespace DRAVONOR
{
    static class Program
    {
        private const string regKey_PCAutoSave = @"Software\DRAVONOR\PCAutoSave";
        private const string regVal_Folder = @"Folder";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main()
        {
            // もう一つの同じプロセスが起動していれば2を返し終了。
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // The count includes this process, so more than one means another copy exists. Any
                // process with this name counts, whatever folder it runs from or whichever user
                // started it.
                return 2;
            }

            // 共通設定ファイルから現在選択されている言語を取得して、現在の言語として保存する。
            string dataRoot = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            // On systems whose all-users profile is not under ProgramData, data lives one level
            // deeper. For example, "C:\Documents and Settings\All Users" becomes "...\All
            // Users\Application Data".
            if (!dataRoot.Contains(":\\ProgramData"))
            {
                dataRoot += "\\Application Data";
            }
            CMainConfig oMainConfig = new CMainConfig(dataRoot + "\\DRAVONOR\\PCAutoSave\\Config");
            oMainConfig.Load();
            // The culture has to be set before MainForm is created, so that forms load their
            // resource strings in the configured language.
            Resources.Culture = new CultureInfo(oMainConfig.LocaleName());
            Application.CurrentCulture = Resources.Culture;
            Thread.CurrentThread.CurrentCulture = Resources.Culture;
            Thread.CurrentThread.CurrentUICulture = Resources.Culture;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            // Runs only after Application.Run returns, that is, once MainForm has closed.
            CLogWriter.End();
            CLogWriter.Release();

            return 0;
        }

        /// <summary>
        /// 現在のユーザーのカメラの保存先をレジストリに書き込む(常駐サービスが参照する)
        /// </summary>
        /// <param name="pairList">ペアリングテーブル</param>
        /// <returns>成否</returns>
        public static bool RegUpdatePairListForFFApp(CCameraPairInfoList pairList)
        {
            // Only pairs whose user name exactly matches the current Windows user are collected,
            // joined with ";". For example, two folders /a and /b give "/a;/b". With no matching
            // pairs an empty string is still written, which clears the value.
            StringBuilder regBuff = new StringBuilder();
            foreach (CCameraPairInfo pair in pairList.GetList())
            {
                if (pair.GetUserName() == Environment.UserName)
                {
                    if (regBuff.Length > 0)
                    {
                        regBuff.Append(";");
                    }
                    regBuff.Append(pair.GetSaveFolder());
                }
            }
            try
            {
                // CreateSubKey opens the key or creates it if missing. Any registry failure
                // returns false and leaves the value unchanged.
                using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(regKey_PCAutoSave))
                {
                    regKey.SetValue(regVal_Folder, regBuff.ToString());
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
