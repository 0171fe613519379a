/*
 * Kills every running process whose main module path matches one of two executables in a folder
 * given as the first argument, then reports whether any are still running. Main trims that
 * argument, builds each full path and combines the results of ProcessTerminate. ProcessTerminate
 * kills the matches, waits one second and scans again.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;


namespace AppTerminator
{
	class Program
	{
        /// <summary>
        /// 終了コード
        /// </summary>
        /// <param name="args">アプリ起動フォルダ(末尾の1文字、または「\ 」を除去して使用) : 0</param>
        /// <returns>実行結果(0:正常終了／1:終了できないプロセスあり)</returns>
		static int Main(string[] args)
		{

            // "C:\App\ " loses its last two characters and becomes "C:\App", while "C:\App\" loses
            // only its last character. An empty args array throws here.
            if (args[0].EndsWith("\\ "))
            {
                args[0] = args[0].Substring(0, args[0].Length - 2);
            }
            else
            {
                args[0] = args[0].Substring(0, args[0].Length - 1);
            }

            bool exit_value = true;

            string[] target = { "PairingWizard.exe", "Manager.exe" };

            foreach (string exe in target)
            {
                string path = Path.Combine(args[0], exe);
                // The non-short-circuit & makes both targets get processed even after one has
                // already failed.
                exit_value = exit_value & Program.ProcessTerminate(path);
            }


            if (!(exit_value))
                return 1;
            else
                return 0;
   		}
		/// <summary>処理対象プロセスを強制終了する
		/// </summary>
		/// <param name="path">処理対象プロセスのフルパス</param>
		/// <returns>処理結果。true:正常／false:失敗</returns>
        static private bool ProcessTerminate(string path)
        {
            bool exit_value = true;

            // プロセスチェック
            foreach (Process Proc in Process.GetProcesses())
            {
                try
                {
                    // Processes whose MainModule cannot be read throw here and are skipped in both
                    // scans.
                    if (path.Equals(Proc.MainModule.FileName,
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        Proc.Kill();
                    }
                }
                catch (Exception)
                {
                    // 何もしない
                }
            }
            // This pause gives killed processes time to exit before the recheck counts them as
            // survivors.
            Thread.Sleep(1000);
            // プロセスチェック
            foreach (Process Proc in Process.GetProcesses())
            {
                try
                {
                    if (path.Equals(Proc.MainModule.FileName,
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        exit_value = false;
                        break;
                    }
                }
                catch (Exception)
                {
                    // 何もしない
                }
            }
            return exit_value;
        }
    }
}
