/*
 * Queues tray balloon notices and shows them from a timer, sends start, stop and status requests
 * through ServiceConnection, and looks up popup formats by notify ID. OnPopupShowTimer shows and
 * removes queued entries only while ServiceConnection.CanShowPopup allows it. QueryServiceStatus
 * retries Connect, sends a status query and polls StatusReceived. The static list, icon, timer and
 * format dictionary must be set before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave.Util;

namespace DRAVONOR.PCAutoSave.Communicator
{
	/// <summary>
	/// マネージャ通知情報クラス
	/// </summary>
	/// <remarks></remarks>
	public partial class CManagerMessanger : IDisposable
	{
		//アイコン情報リスト
		private static List<CPopupData> m_PopupDataList = null;

		//アイコン
		private static NotifyIcon             m_MainFormNotifyIcon = null;
		//ポップアップ管理タイマー
		private static System.Timers.Timer    m_PopupShowTimer = null;

		private static Dictionary<uint,string> m_FmtDict         = null;

		public static void AppendPopupInfo(int timeout, string caption, string message, ToolTipIcon icon)
		{
			m_PopupDataList.Add(new CPopupData(timeout, caption, message, icon));
		}

		public static void OnPopupShowTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Stays null if the failure comes before any notice is read; IndexOf then returns -1
			// and the catch removes nothing.
			CPopupData data = null;
			try
			{
				// Counted once, so notices appended during this pass wait for the next one.
				int cnt = m_PopupDataList.Count;
				if (ServiceConnection.CanShowPopup() && (cnt > 0))
				{
					for (int i = 0; i < cnt; i += 1 )
					{
						data = m_PopupDataList[i];
						m_MainFormNotifyIcon.ShowBalloonTip(data.m_timeout, data.m_caption, data.m_message, data.m_icon);
						Application.DoEvents();
					}
					if(cnt > 0)
					{
						// Removes only the notices shown above.
						m_PopupDataList.RemoveRange(0, cnt);
					}
				}
			}
			catch
			{
				// A notice whose balloon throws is dropped with those shown before it.
				m_PopupDataList.RemoveRange(0, m_PopupDataList.IndexOf(data) + 1);
			}
			finally
			{
				// Restarts the timer in every outcome, so the queue keeps being checked after
				// errors or empty passes.
				m_PopupShowTimer.Start();
			}

		}

		/// <summary>
		/// コアサーバを開始
		/// </summary>
		/// <remarks></remarks>
		public unsafe void OrderServiceStart()
		{
            ServiceConnection.OrderStart(ServiceConnection.pMngMessanger);
        }

		/// <summary>
		/// コアサーバを終了
		/// </summary>
		/// <remarks></remarks>
		public unsafe void OrderServiceStop()
		{
            ServiceConnection.OrderStop(ServiceConnection.pMngMessanger);
        }

		/// <summary>
		/// コアサーバの状態取得
		/// </summary>
		/// <remarks></remarks>
		public unsafe uint QueryServiceStatus()
		{
			// Cleared first so a flag left from an earlier query cannot end the wait below early.
			ServiceConnection.StatusReceived = false;
			// 5 is returned unless Status changes during the waits below.
			ServiceConnection.Status = 5;

            #region Connectのリターンがfalseの場合30秒待ち
            int iSleepLimit = 0;
        	while (!(ServiceConnection.Connect(ServiceConnection.pMngMessanger)))
			{
				Application.DoEvents();
            	ServiceConnection.Sleep(500);
				// 60 tries at 500 ms make the 30-second limit.
				if (++iSleepLimit >= 60)
				{ 
                   break;
                }
			}
			#endregion
			
			// Checked again since the loop may have hit its limit; with no connection no query is
			// sent.
			if (ServiceConnection.Connect(ServiceConnection.pMngMessanger))
			{
				#region 10ミリ秒 x 500回
                // Waits at most 500 x 10 ms = 5 seconds for StatusReceived, pumping messages meanwhile.
                int i = 0;
				ServiceConnection.QueryStatus(ServiceConnection.pMngMessanger);
				do
				{
					Application.DoEvents();
                    ServiceConnection.Sleep(10);//10ミリ秒WAIT

                    if (ServiceConnection.StatusReceived == true)//callback-getStatusComplete後に処理の継続
                    {
                        break;
                    }
                    i++;
				} while (i < 500);
				#endregion
			}
			return ServiceConnection.Status;
		}

		/// <summary>
		/// ポップアップメッセージのフォーマット文の取得
		/// </summary>
		/// <param name="NotifyID"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static string GetPopupMsgFormat(uint NotifyID)
		{
			string fmt = "";
			try
			{
				// A missing key throws KeyNotFoundException, caught below, leaving fmt as "" so
				// the result matches a null entry.
				fmt = m_FmtDict[NotifyID];
				if (fmt == null)
				{
					// The {0,8:X} item pads the hex ID to eight characters with spaces, so 0x1F
					// logs as 0x, six spaces, 1F.
					CLogWriter.DebugPrint("[Warnig] Not found NotifyID(0x{0,8:X})", NotifyID);
					return "";
				}
			}
			catch (Exception ex)
			{
				CLogWriter.DebugPrint("[Error] Not found NotifyID(0x{0,8:X})\nMessage : {1}", NotifyID, ex.Message);
			}

			return fmt;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
                Disconnect();
            }
		}

		public void Dispose()
		{
			Dispose( true);
			GC.SuppressFinalize(this);
		}
	}
}
