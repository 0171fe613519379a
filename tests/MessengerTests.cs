/*
 * Tests CManagerMessanger against ServicePeer, a TCP listener on the messenger's service port that
 * answers STATUS with a fixed number and records every line it reads. The tests query the status
 * and send start or stop orders. They also push NOTIFY lines back through the peer's Writer to
 * check that notices are formatted into the messenger's static popup queue. Queued notices are
 * emptied once the tray icon is visible. Queue reads that private static list by reflection, and
 * ManagerTests uses it as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave.Communicator;
using Xunit;

namespace DRAVONOR.Tests
{
    /// <summary>A service on loopback that answers the messenger and records what it was told.</summary>
    class ServicePeer : IDisposable
    {
        /// <summary>
        /// The port is fixed, so only one peer can listen at a time; every test disposes its peer
        /// before the next one builds another.
        /// </summary>
        readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, CManagerMessanger.SERVICE_PORT);
        public readonly List<string> Received = new List<string>();
        public StreamWriter Writer;

        public ServicePeer(int status)
        {
            m_Listener.Start();
            // The thread accepts exactly one connection. Writer is assigned there, so it stays
            // null until the messenger connects. The tests here write to it only after
            // QueryServiceStatus has returned.
            Thread thread = new Thread(() =>
            {
                TcpClient client = m_Listener.AcceptTcpClient();
                StreamReader reader = new StreamReader(client.GetStream());
                Writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Received is written on this thread and read by Got on the test thread, so
                    // both sides take the same lock.
                    lock (Received) { Received.Add(line); }
                    if (line == "STATUS") Writer.WriteLine("STATUS " + status);
                }
            });
            // A background thread, so one still blocked in ReadLine does not keep the test process
            // alive.
            thread.IsBackground = true;
            thread.Start();
        }

        public bool Got(string line)
        {
            lock (Received) { return Received.Contains(line); }
        }

        public void Dispose()
        {
            // Only the listener is stopped.
            m_Listener.Stop();
        }
    }

    public class MessengerTests
    {
        static CManagerMessanger NewMessenger(NotifyIcon icon)
        {
            Dictionary<uint, string> formats = new Dictionary<uint, string>();
            // Four placeholders, filled in order from the tab-separated fields after the code in a
            // NOTIFY line.
            formats.Add(0x01000005, "{0}: {1} of {2} files saved in {3}");
            formats.Add(0x01000000, "");
            return new CManagerMessanger(icon, 5, formats);
        }

        internal static IList Queue()
        {
            // The list is static, so it is shared by every messenger in the process, including the
            // one MainForm builds.
            return (IList)typeof(CManagerMessanger).GetField("m_PopupDataList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void ReadyServiceIsReportedAndTakesTheStopOrder()
        {
            using (ServicePeer peer = new ServicePeer(1))
            using (CManagerMessanger messenger = NewMessenger(new NotifyIcon()))
            {
                Assert.Equal(1u, messenger.QueryServiceStatus());
                messenger.OrderServiceStop();
                Ui.Until(() => peer.Got("STOP"));
            }
        }

        [Fact]
        public void PausedServiceIsReportedAndTakesTheStartOrder()
        {
            using (ServicePeer peer = new ServicePeer(3))
            using (CManagerMessanger messenger = NewMessenger(new NotifyIcon()))
            {
                Assert.Equal(3u, messenger.QueryServiceStatus());
                messenger.OrderServiceStart();
                Ui.Until(() => peer.Got("START"));
            }
        }

        [Fact]
        public void ServiceNotRunningIsReportedAsUnknownStatus()
        {
            using (CManagerMessanger messenger = NewMessenger(new NotifyIcon()))
            {
                // No peer is listening, and the status is expected to come back as 5.
                Assert.Equal(5u, messenger.QueryServiceStatus());
            }
        }

        [Fact]
        public void NotificationIsFormattedQueuedAndShownOnceTheIconIsVisible()
        {
            NotifyIcon icon = new NotifyIcon();
            icon.Icon = System.Drawing.SystemIcons.Information;
            icon.Text = "PC AutoSave";
            using (ServicePeer peer = new ServicePeer(1))
            using (CManagerMessanger messenger = NewMessenger(icon))
            {
                Assert.Equal(1u, messenger.QueryServiceStatus());
                peer.Writer.WriteLine("NOTIFY 01000000 Cam1");
                peer.Writer.WriteLine("NOTIFY 01000005 Cam1\t3\t5\t/data/cam1");
                // Two NOTIFY lines are sent but only one notice is expected in the queue, the one
                // for code 01000005.
                Ui.Until(() => Queue().Count == 1);
                object popup = Queue()[0];
                // "Cam1\t3\t5\t/data/cam1" fills the format as "Cam1: 3 of 5 files saved in
                // /data/cam1"; the caption is expected to match the icon's Text.
                Assert.Equal("Cam1: 3 of 5 files saved in /data/cam1", popup.GetType().GetField("m_message").GetValue(popup));
                Assert.Equal("PC AutoSave", popup.GetType().GetField("m_caption").GetValue(popup));

                // Making the icon visible is expected to empty the queue.
                icon.Visible = true;
                Ui.Until(() => Queue().Count == 0);

                // A notice whose balloon throws does not hold up the queue.
                CManagerMessanger.AppendPopupInfo(5000, "PC AutoSave", null, ToolTipIcon.Info);
                CManagerMessanger.AppendPopupInfo(5000, "PC AutoSave", "Cam1 saved", ToolTipIcon.Info);
                Ui.Until(() => Queue().Count == 0);
                icon.Visible = false;
            }
        }
    }
}
