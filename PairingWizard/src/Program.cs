/*
 * Runs the pairing wizard as a single-instance Windows Forms app. The static constructor builds
 * the data root, Main loads the shared config from its Config folder and applies the saved locale,
 * then shows the wizard and shuts down the log writer.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using DRAVONOR.PCAutoSave.Util;
using System.Globalization;
using System.Threading;
using DRAVONOR.Properties;

namespace DRAVONOR
{
    static class Program
    {
	    private static string PROGRAM_DATA_ROOT;
	    private static string PROGRAM_CONFIG_DIR;

	    static Program()
        {
            // 設定ファイルの保存先を決定する
            // "ALLUSERSPROFILE"は、通常"\ProgramData"となる
            PROGRAM_DATA_ROOT = System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            // The match is case-sensitive: "C:\ProgramData" is kept as is, while any other value,
            // such as "C:\Documents and Settings\All Users", gets "\Application Data" appended.
            if (!(PROGRAM_DATA_ROOT.Contains(":\\ProgramData")))
            {
                PROGRAM_DATA_ROOT += "\\Application Data";
            }
            PROGRAM_DATA_ROOT += "\\DRAVONOR\\PCAutoSave\\";
            PROGRAM_CONFIG_DIR = "Config";
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main()
        {
			// もう一つの同じプロセスが起動していれば2を返し終了。
			if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
			{
				// Any other running process with the same name makes Main exit with 2 before
				// touching the config.
				return 2;
			}

			// 共通設定ファイルからで現在選択されている言語を取得して、現在の言語として保存する。
			CMainConfig oMainConfig = new CMainConfig(PROGRAM_DATA_ROOT + PROGRAM_CONFIG_DIR);
            oMainConfig.Load();
            // The culture is set before the wizard form is created, so its resources and
            // formatting load in the saved locale.
            Resources.Culture = new CultureInfo(oMainConfig.LocaleName());
            Application.CurrentCulture = Resources.Culture;
            Thread.CurrentThread.CurrentCulture = Resources.Culture;
            Thread.CurrentThread.CurrentUICulture = Resources.Culture;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmPairingWizard());

			// This runs only after Application.Run returns, once the wizard window has closed.
			CLogWriter.End();
			CLogWriter.Release();

			return 0;
        }
    }
}
