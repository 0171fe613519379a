/*
 * A borderless, centred splash window showing the product name that closes itself two seconds
 * after it first appears.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVONOR
{
    /// <summary>
    /// 起動時のスプラッシュウインドウ
    ///   表示してから一定時間で自分で閉じる
    /// </summary>
    public class SplashWindow : Form
    {
        private Timer m_CloseTimer = new Timer();

        public SplashWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 120);
            BackColor = Color.White;

            Label title = new Label();
            title.Dock = DockStyle.Fill;
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Text = Application.ProductName;
            Controls.Add(title);

            // A Windows Forms timer raises Tick on the UI thread, so the handler can call Close
            // directly.
            m_CloseTimer.Interval = 2000;
            // The timer is stopped first so that Close is not called again on a later tick.
            m_CloseTimer.Tick += delegate { m_CloseTimer.Stop(); Close(); };
            // Counting starts when the window is first shown, not when it is constructed, so the
            // full two seconds are on screen.
            Shown += delegate { m_CloseTimer.Start(); };
        }
    }
}
