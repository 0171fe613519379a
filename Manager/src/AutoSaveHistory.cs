/*
 * A single history window that reads the most recent import records once at construction and
 * stacks one AutoSaveRecord control per record in a vertical, scrolling panel. ShowHistory either
 * builds the window or brings the open one to the front. Closing the window clears the static
 * reference, so the next call builds a new window that reads the file again. An open window is not
 * refreshed.
 */
using System.Drawing;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave;
using DRAVONOR.PCAutoSave.Util;
using HistoryListControl;

namespace DRAVONOR
{
    /// <summary>
    /// 通知履歴ウインドウ
    ///   直近の取り込み履歴を新しい順に1件ずつAutoSaveRecordで表示する
    /// </summary>
    public class AutoSaveHistory : Form
    {
        /// <summary>
        /// Only one window exists at a time; FormClosed clears this.
        /// </summary>
        static AutoSaveHistory m_HistoryWnd = null;

        public static void ShowHistory(CMainConfig mainCfg, string historyFile)
        {
            if (m_HistoryWnd == null)
            {
                m_HistoryWnd = new AutoSaveHistory(mainCfg, historyFile);
                m_HistoryWnd.Show();
            }
            else
            {
                // The existing window is only activated, not reloaded.
                m_HistoryWnd.Activate();
            }
        }

        private FlowLayoutPanel m_Records = new FlowLayoutPanel();

        public AutoSaveHistory(CMainConfig mainCfg, string historyFile)
        {
            Text = Properties.Resources.TitleBarString;
            ClientSize = new Size(640, 400);
            m_Records.Dock = DockStyle.Fill;
            m_Records.FlowDirection = FlowDirection.TopDown;
            // No wrapping keeps every record in one column, so AutoScroll gives a vertical scroll
            // bar instead of extra columns.
            m_Records.WrapContents = false;
            m_Records.AutoScroll = true;
            Controls.Add(m_Records);
            // Without this reset, ShowHistory would later call Activate on a closed, disposed
            // form.
            FormClosed += delegate { m_HistoryWnd = null; };

            // These are static, so they affect every AutoSaveRecord. They are set before any
            // record is created so each one uses these fixed English labels.
            AutoSaveRecord.ResultString_OK = "Finished";
            AutoSaveRecord.ResultString_Abort = "Aborted";
            AutoSaveRecord.ResultString_Processing = "Importing";

            CImportHistory history = new CImportHistory(historyFile, mainCfg.MaxShowHistories());
            // RewindLoad reads up to this many records from the end of the file and returns them
            // newest first, so the newest import ends up at the top of the panel.
            history.RewindLoad(mainCfg.MaxShowHistories());
            foreach (CImportRecord record in history.GetList())
            {
                m_Records.Controls.Add(new AutoSaveRecord(record.GetCompleteDate(), record.GetNumOfTarget(),
                    record.GetNumOfCopied(), record.GetCameraName(), record.GetNumOfInCamera(),
                    record.GetSavePath(), record.GetResult(), record.GetUserName()));
            }
        }
    }
}
