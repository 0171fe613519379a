/*
 * Links the tray manager to the resident service through a line protocol over loopback TCP and
 * turns the service's NOTIFY lines into queued balloon popups. The constructor starts a one-shot
 * 500 ms timer that runs on the constructing thread and allocates an unmanaged connection flag.
 * ServiceConnection connects only when a command is sent, then starts a background reader that
 * parses STATUS and NOTIFY replies. A failed write or an ended stream clears the flag, so the next
 * command opens a new connection. Disconnect stops the timer, closes the socket and frees the
 * flag, so it has to be the last call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave.Util;

namespace DRAVONOR.PCAutoSave.Communicator
{
	/// <summary>
	/// マネージャ通知情報クラス(常駐サービスとの接続)
	/// </summary>
	/// <remarks>
	/// 127.0.0.1:SERVICE_PORT の行プロトコル。マネージャ→サービス: STATUS / START / STOP、
	/// サービス→マネージャ: STATUS n (1:待機 2:取込中 3:一時停止) / NOTIFY code(16進) 値1\t値2...
	/// </remarks>
	public partial class CManagerMessanger
	{
		/// <summary>常駐サービスの待ち受けポート</summary>
		public const int SERVICE_PORT = 51543;

		//ポップアップ表示時間(秒)
		private static int m_PopupShowTime;

		/// <summary>
		/// Expects to be called on the UI thread, because the timer's Elapsed handler is marshalled
		/// to whichever thread runs this constructor.
		/// </summary>
		public unsafe CManagerMessanger(NotifyIcon icon, int popupShowTime, Dictionary<uint, string> formats)
		{
			m_MainFormNotifyIcon = icon;
			m_PopupShowTime = popupShowTime;
			m_FmtDict = formats;
			m_PopupDataList = new List<CPopupData>();

			m_PopupShowTimer = new System.Timers.Timer(500);
			// With AutoReset false the timer fires only once unless it is started again.
			m_PopupShowTimer.AutoReset = false;
			// バルーンは作成したスレッド(UIスレッド)で表示し、クリックもそこで受ける
			Control uiThread = new Control();
			// Creating the handle on this thread is what lets SynchronizingObject invoke Elapsed
			// here; without a handle the marshalling call has no window to post to.
			uiThread.CreateControl();
			m_PopupShowTimer.SynchronizingObject = uiThread;
			m_PopupShowTimer.Elapsed += OnPopupShowTimer;
			m_PopupShowTimer.Start();

			// AllocHGlobal does not zero its memory, so the flag is set to 0 explicitly on the
			// next line; otherwise the first Connect could see a nonzero value and skip
			// connecting.
			ServiceConnection.pMngMessanger = (CNotifyMessanger*)Marshal.AllocHGlobal(sizeof(CNotifyMessanger));
			ServiceConnection.pMngMessanger->m_Connected = 0;
		}

		/// <summary>
		/// サービスとの接続を閉じる
		/// </summary>
		private unsafe void Disconnect()
		{
			// Order matters: stop the popup timer, close the socket, then free the flag. The
			// pointer is set to null afterwards because the reader thread checks it for null
			// before writing to it.
			m_PopupShowTimer.Stop();
			ServiceConnection.Close();
			Marshal.FreeHGlobal((IntPtr)ServiceConnection.pMngMessanger);
			ServiceConnection.pMngMessanger = null;
		}

		/// <summary>
		/// サービスからの通知を整形してポップアップに積む
		/// </summary>
		private static void OnNotify(uint code, string[] values)
		{
			// An empty format string means the code is not shown as a popup.
			string fmt = GetPopupMsgFormat(code);
			// The icon test checks the top three bits, e.g. 0xE0000001 gives Error and 0x01000005
			// gives Info. The values fill the format's {0}, {1}… placeholders in order.
			if (fmt.Length > 0)
			{
				// 0xE... はエラー通知
				AppendPopupInfo(m_PopupShowTime * 1000, m_MainFormNotifyIcon.Text, string.Format(fmt, values),
					((code & 0xE0000000) == 0xE0000000) ? ToolTipIcon.Error : ToolTipIcon.Info);
			}
		}

		/// <summary>
		/// ポップアップ情報
		/// </summary>
		private class CPopupData
		{
			public int m_timeout;
			public string m_caption;
			public string m_message;
			public ToolTipIcon m_icon;

			public CPopupData(int timeout, string caption, string message, ToolTipIcon icon)
			{
				m_timeout = timeout;
				m_caption = caption;
				m_message = message;
				m_icon = icon;
			}
		}

		/// <summary>
		/// 接続状態(1:接続中)
		/// </summary>
		private struct CNotifyMessanger
		{
			/// <summary>
			/// 0 means not connected and any other value means connected; Connect sets it to 1, and
			/// Send and Read reset it to 0.
			/// </summary>
			public int m_Connected;
		}

		/// <summary>
		/// サービスとの通信
		/// </summary>
		private static unsafe class ServiceConnection
		{
			/// <summary>
			/// Points to the unmanaged flag from the constructor; it is read and written by both
			/// the calling thread and the reader thread.
			/// </summary>
			public static CNotifyMessanger* pMngMessanger;
			// 状態取得完了
			public static volatile bool StatusReceived;
			// サービスの状態
			public static uint Status;

			/// <summary>
			/// Replaced on each connect attempt, so an older reader can tell it no longer owns the
			/// current connection by comparing its client against this field.
			/// </summary>
			private static TcpClient m_Client;
			private static StreamWriter m_Writer;

			/// <summary>サービスが応答するか(未接続なら接続を試みる)</summary>
			public static bool Connect(CNotifyMessanger* p)
			{
				// Each attempt builds a fresh TcpClient; nothing is done while the flag shows a
				// live connection.
				if (p->m_Connected == 0)
				{
					try
					{
						m_Client = new TcpClient();
						m_Client.Connect(IPAddress.Loopback, SERVICE_PORT);
						m_Writer = new StreamWriter(m_Client.GetStream());
						m_Writer.AutoFlush = true;
						// The client is passed as thread state so the reader keeps a reference to
						// its own connection even after m_Client is replaced.
						Thread reader = new Thread(Read);
						reader.IsBackground = true;
						reader.Start(m_Client);
						// Set only after the socket, writer and reader all started, so any
						// exception above leaves the flag at 0.
						p->m_Connected = 1;
					}
					catch (Exception)
					{
						// Closes the half-built client; the method then reports false through the
						// flag check below.
						m_Client.Close();
					}
				}
				return p->m_Connected != 0;
			}

			/// <summary>状態を問い合わせる(応答で Status、StatusReceived を設定)</summary>
			public static void QueryStatus(CNotifyMessanger* p)
			{
				// Returns right away; the reply is handled asynchronously by Read, which sets
				// Status and StatusReceived. This call does not reset StatusReceived.
				Send(p, "STATUS");
			}

			/// <summary>再開を指示する</summary>
			public static void OrderStart(CNotifyMessanger* p)
			{
				Send(p, "START");
			}

			/// <summary>終了を指示する</summary>
			public static void OrderStop(CNotifyMessanger* p)
			{
				Send(p, "STOP");
			}

			/// <summary>ポップアップを表示してよいか(トレイアイコン表示中)</summary>
			public static bool CanShowPopup()
			{
				return m_MainFormNotifyIcon != null && m_MainFormNotifyIcon.Visible;
			}

			public static void Sleep(int milliseconds)
			{
				Thread.Sleep(milliseconds);
			}

			public static void Close()
			{
				if (m_Client != null)
				{
					m_Client.Close();
				}
			}

			/// <summary>
			/// If connecting or writing throws, the flag is cleared and the line is dropped, not
			/// retried; the next Send then tries to connect again.
			/// </summary>
			private static void Send(CNotifyMessanger* p, string line)
			{
				try
				{
					if (Connect(p))
					{
						m_Writer.WriteLine(line);
					}
				}
				catch (Exception)
				{
					p->m_Connected = 0;
				}
			}

			/// <summary>
			/// Runs until the service closes the stream or a read or parse throws. Lines with an
			/// unknown keyword are ignored.
			/// </summary>
			private static void Read(object state)
			{
				TcpClient client = (TcpClient)state;
				StreamReader reader = new StreamReader(client.GetStream());
				try
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						// Splits into at most three parts: keyword, number and the rest unchanged.
						// For example, "NOTIFY 01000005 Cam1\t3\t5\t/data" gives a rest that the
						// tab split turns into four values.
						string[] words = line.Split(new char[] { ' ' }, 3);
						if (words[0] == "STATUS")
						{
							// STATUS carries a decimal number, while NOTIFY's code is parsed as
							// hexadecimal below. A missing or non-numeric field throws, which ends
							// the loop.
							Status = Convert.ToUInt32(words[1]);
							StatusReceived = true;
						}
						else if (words[0] == "NOTIFY")
						{
							OnNotify(Convert.ToUInt32(words[1], 16), (words.Length > 2) ? words[2].Split('\t') : new string[0]);
						}
					}
				}
				catch (Exception)
				{
				}
				// 閉じた以前の接続は現在の接続状態を変えない
				if (pMngMessanger != null && client == m_Client)
				{
					// Cleared only when this reader's client is still the current one, so a reader
					// left over from a replaced connection does not mark the new one as down.
					pMngMessanger->m_Connected = 0;
				}
			}
		}
	}
}
