using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVONOR.Tests
{
    /// <summary>
    /// Drives the programs' windows on the test's thread: pumps messages, calls private handlers,
    /// and answers the modal dialogs they open (message boxes, DisconnectMsg).
    /// </summary>
    class Ui : IDisposable
    {
        /// <summary>Texts of the dialogs answered so far.</summary>
        public readonly List<string> Shown = new List<string>();
        /// <summary>Answers for the next dialogs, in order; without one a dialog gets OK.</summary>
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        readonly Timer m_Timer = new Timer();
        readonly HashSet<Form> m_Answered = new HashSet<Form>();

        public Ui()
        {
            // A control touched from another thread throws, as under a debugger on Windows.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
            m_Timer.Interval = 100;
            m_Timer.Tick += delegate { AnswerDialogs(); };
            m_Timer.Start();
        }

        void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.Modal && form.Visible && form.GetType().Name == "DialogForm")
                {
                    // A folder browser takes only a real click on its OK button.
                    Button ok = form.Controls.OfType<Button>().First(b => b.Text == "OK");
                    System.Drawing.Point at = ok.PointToScreen(new System.Drawing.Point(ok.Width / 2, ok.Height / 2));
                    System.Diagnostics.Process.Start("xdotool", string.Format("mousemove {0} {1} click 1", at.X, at.Y)).WaitForExit();
                    continue;
                }
                if (!form.Modal || !form.Visible || !m_Answered.Add(form))
                {
                    continue;
                }
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Shown.Add(text != null ? (string)text.GetValue(form) : form.Controls.Cast<Control>().First().Text);
                DialogResult answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                Button button = form.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
                    .OfType<Button>().First(b => b.DialogResult == answer || b.Text == answer.ToString());
                button.PerformClick();
            }
        }

        /// <summary>Pumps messages until the condition holds; fails after the time-out.</summary>
        public static void Until(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static object Field(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static T Control<T>(object form, string field) where T : Control
        {
            return (T)Field(form, field);
        }

        public void Dispose()
        {
            m_Timer.Dispose();
        }
    }
}
