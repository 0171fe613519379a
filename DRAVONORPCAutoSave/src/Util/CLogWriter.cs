/*
 * Writes timestamped lines to a text file through one shared, reference-counted instance.
 * Initialize creates the instance on the first call and counts each call; Release undoes one count
 * and, at zero, ends logging and drops the instance. Start picks a new file name and turns output
 * on, Print and DebugPrint filter by level, and Write appends one line per call. Nothing is
 * written unless Initialize and then Start have run.
 */
using System;
using System.IO;
using System.Threading;

namespace DRAVONOR.PCAutoSave.Util
{
	/// <summary>
	/// ログの保存クラス
	/// </summary>
	/// <remarks></remarks>
	public class CLogWriter : IDisposable
	{
		private static CLogWriter m_ThisObj = null;
		private static int m_RefCount = 0;

		private string m_SavePath;
		private string m_Prefix;
		private string m_FullPath;
		private LOGLEVEL m_Level;
		private bool m_bStarted;

		/// <summary>
		/// インスタンスを作成します
		/// </summary>
		/// <param name="savePath"></param>
		/// <param name="lv"></param>
		/// <remarks></remarks>
		public static void Initialize(string savePath, LOGLEVEL lv)
		{
            // Later calls only raise the count; their savePath and lv are ignored.
            if (m_ThisObj == null)
            {
                m_ThisObj = new CLogWriter(savePath, "PCAutoSaveMng", lv);
            }
			
			m_RefCount++;
		}

		/// <summary>
		/// インスタンスを解放します
		/// </summary>
		/// <remarks></remarks>
		public static void Release()
		{
            m_RefCount--;
            if (m_RefCount <= 0)
            {
                if (m_ThisObj != null && m_ThisObj.m_bStarted)
                {
                    End();
                }
                // Reset so extra Release calls cannot push the count below zero.
                m_RefCount = 0;

                if (m_ThisObj != null) m_ThisObj.Dispose();
                m_ThisObj = null;
            }
        }

		/// <summary>
		/// ログ出力を開始します。
		/// </summary>
		/// <remarks></remarks>
		public static void Start()
		{
            if (m_ThisObj != null)
            {
                m_ThisObj.m_bStarted = true;

                m_ThisObj.m_FullPath = Path.Combine(m_ThisObj.m_SavePath, m_ThisObj.m_Prefix);
                // The timestamp follows the prefix with no separator, and each Start makes a new
                // file name, so restarting logs to a new file unless it falls in the same second.
                m_ThisObj.m_FullPath += DateTime.Now.ToString("yyyyMMdd_HHmmss");
                m_ThisObj.m_FullPath += ".txt";


                // Printed after the flag is set, because Print discards everything while not
                // started; End prints before clearing it for the same reason.
                Print(LOGLEVEL.INFORMATION, "LogStart ================================================\n{0}", m_ThisObj.m_FullPath);
            }
        }

		/// <summary>
		/// ログ出力を終了します。
		/// </summary>
		/// <remarks></remarks>
		public static void End()
		{
            if (m_ThisObj != null)
            {
                Print(LOGLEVEL.INFORMATION, "================================================== LogEnd");

                m_ThisObj.m_bStarted = false;
            }
        }

		/// <summary>
		/// ログを出力します
		/// </summary>
		/// <param name="lv"></param>
		/// <param name="format"></param>
		/// <param name="params"></param>
		/// <remarks></remarks>
		public static void Print(LOGLEVEL lv, string format, params object[] @params)
		{
            // Level order follows the enum: with the level set to WARNING, DEBUG and INFORMATION
            // lines, including LogStart and LogEnd, are dropped.
            if (m_ThisObj != null && m_ThisObj.m_bStarted && lv >= m_ThisObj.m_Level)
            {
                // An explicit null array writes format as is; an empty params array still goes
                // through string.Format.
                if(@params != null)
                {
                    m_ThisObj.Write(string.Format(format, @params));
                }else{
                    m_ThisObj.Write(format);
                }
            }
        }

		/// <summary>
		/// ログを出力します
		/// </summary>
		/// <param name="format"></param>
		/// <param name="params"></param>
		/// <remarks></remarks>
		public static void DebugPrint(string format, params object[] @params)
		{
			Print(LOGLEVEL.DEBUG, format, @params);
		}


        private CLogWriter(string savePath, string prefix, LOGLEVEL lv)
        {
            m_SavePath = savePath;
            m_Prefix = prefix;
            m_FullPath = "";
            m_Level = lv;
            m_bStarted = false;
        }

		private void Write(string txt)
		{
            // Locks this instance, the shared one, so that lines from several threads do not
            // interleave; it stays the same object while another thread releases the shared one.
            Monitor.Enter(this);
            StreamWriter stream = null;
            try
            {

                // Appends, and opens and closes the file for each line; any failure, such as a
                // missing directory, is swallowed and the line is lost.
                stream = new StreamWriter(m_FullPath, true);
                stream.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss : "));
                stream.Write(txt.Replace("\n", "\n                      "));
                stream.Write("\n");
            }
            catch (Exception)
            { }
            finally
            {
                if (stream != null) stream.Close();
                Monitor.Exit(this);//同期参照の解除
            }
        }


        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose( true);
            GC.SuppressFinalize(this);
        }
    }

	/// <summary>
	/// ログレベル。CLogWriter は lv >= 設定レベル の行だけを書く
	/// </summary>
	public enum LOGLEVEL
	{
		DEBUG,
		INFORMATION,
		WARNING,
		ERROR
	}
}
