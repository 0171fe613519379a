/*
 * A fixed modal dialog that reports a camera disconnect with its reason code and ends with Retry
 * or Abort through the buttons' DialogResult values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVONOR
{
    /// <summary>
    /// カメラ切断ダイアログ
    /// [Retry] は DialogResult.Retry、[Close] は DialogResult.Abort を返す
    /// </summary>
    public class DisconnectMsg : Form
    {
        public DisconnectMsg(int reason)
        {
            Text = Properties.Resources.TitleBarString;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 120);

            Label message = new Label();
            message.Location = new Point(20, 20);
            message.Size = new Size(380, 40);
            // The reason is shown as eight hex digits. For example, 2 gives "(0x00000002)", and a
            // negative code appears in two's complement, so -1 gives "(0xFFFFFFFF)".
            message.Text = string.Format("The camera has been disconnected. (0x{0:X8})", reason);

            Button retry = new Button();
            retry.Location = new Point(200, 75);
            retry.Size = new Size(95, 30);
            retry.Text = "Retry";
            // A button with a DialogResult closes a modal form and returns that value from
            // ShowDialog without a click handler.
            retry.DialogResult = DialogResult.Retry;

            Button close = new Button();
            close.Location = new Point(305, 75);
            close.Size = new Size(95, 30);
            close.Text = "Close";
            close.DialogResult = DialogResult.Abort;

            Controls.Add(message);
            Controls.Add(retry);
            Controls.Add(close);
            // Enter chooses Retry and Esc chooses Close (Abort). Closing with the title-bar X
            // returns DialogResult.Cancel, which is neither of the two documented results.
            AcceptButton = retry;
            CancelButton = close;
        }
    }
}
