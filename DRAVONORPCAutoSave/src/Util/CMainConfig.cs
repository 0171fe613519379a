/*
 * Holds the application's main settings, read from PCAS.config. The constructor sets typed
 * defaults and adds a matching string default under each key in m_dicValues. Load, after the base
 * load succeeds, converts each stored string into its typed field. Until Load succeeds, the
 * getters return the constructor defaults. The locale code is never parsed from the file; it is
 * derived from the locale name.
 */
using System;

namespace DRAVONOR.PCAutoSave.Util
{
	public class CMainConfig : CBasicConfigFile
	{
		protected bool m_bDebugLogMode;

		protected uint m_MaxSaveHistories;

		protected uint m_MaxShowHistories;

		protected uint m_CameraDetectTimeout;

		protected uint m_CameraDisConnectTimeout;

		protected string m_WebHelpURL;

		protected uint m_LogonPopupShowTime;

		protected uint m_StartPopupShowTime;

		protected uint m_MaxPairingData;

		protected ushort m_ImportPCPort;

		protected ushort m_PairingPCPort;

		protected ushort m_CameraPort;

		protected string m_LocaleName;

		protected uint m_LocaleCode;

		protected string m_WebURL;

		protected int m_SendArpRetry;
		protected int m_SendArpWait;

		public bool IsDebugLogMode()
		{
			return m_bDebugLogMode;
		}

		public uint MaxSaveHistories()
		{
			return m_MaxSaveHistories;
		}

		public uint MaxShowHistories()
		{
			return m_MaxShowHistories;
		}

		public uint CameraDetectTimeout()
		{
			return m_CameraDetectTimeout;
		}

		public uint CameraDisconnectTimeout()
		{
			return m_CameraDisConnectTimeout;
		}

		public string WebHelpURL()
		{
			return m_WebHelpURL;
		}

		public uint LogonPopupShowTime()
		{
			return m_LogonPopupShowTime;
		}

		public uint StartPopupShowTime()
		{
			return m_StartPopupShowTime;
		}

		public uint MaxPairingData()
		{
			return m_MaxPairingData;
		}

		public ushort ImportPCPort()
		{
			return m_ImportPCPort;
		}

		public ushort PairingPCPort()
		{
			return m_PairingPCPort;
		}

		public ushort CameraPort()
		{
			return m_CameraPort;
		}

		public string LocaleName()
		{
			return m_LocaleName;
		}

		public uint LocaleCode()
		{
			return m_LocaleCode;
		}

		public string WebURL()
		{
			return m_WebURL;
		}

		public int SendArpRetry()
		{
			return m_SendArpRetry;
		}
		public int SendArpWait()
		{
			return m_SendArpWait;
		}

		public CMainConfig(string rootPath)
			: base(rootPath, "PCAS.config")
		{
			// These typed defaults mirror the string defaults added below, so the getters give the
			// same values whether Load has not run yet or finds a key empty.
			m_bDebugLogMode = false;
			m_MaxSaveHistories = 100000u;
			m_MaxShowHistories = 1000u;
			m_CameraDetectTimeout = 300u;
			m_CameraDisConnectTimeout = 180u;
			m_WebHelpURL = "";
			m_LogonPopupShowTime = 10u;
			m_StartPopupShowTime = 10u;
			m_MaxPairingData = 10u;
			m_ImportPCPort = 51541;
			m_PairingPCPort = 51542;
			m_CameraPort = 51540;
			m_LocaleName = "en-US";
			m_LocaleCode = 1033u;
			m_WebURL = "";
			m_SendArpRetry = -1;
			m_SendArpWait = -1;
			try
			{
				m_dicValues.Add("DebugLog", "0");
				m_dicValues.Add("MaxSaveHistories", "100000");
				m_dicValues.Add("MaxShowHistories", "1000");
				m_dicValues.Add("CameraDetectTimeout", "300");
				m_dicValues.Add("CameraDisConnectTimeout", "180");
				m_dicValues.Add("WebHelpURL", "");
				m_dicValues.Add("LogonPopupShowTime", "10");
				m_dicValues.Add("StartPopupShowTime", "10");
				m_dicValues.Add("MaxPairingData", "10");
				m_dicValues.Add("ImportPCPort", "51541");
				m_dicValues.Add("PairingPCPort", "51542");
				m_dicValues.Add("CameraPort", "51540");
				m_dicValues.Add("LocaleName", "en-US");
				m_dicValues.Add("LocaleCode", "1033");
				m_dicValues.Add("WebURL", "");
				m_dicValues.Add("SendArpRetry", "-1");
				m_dicValues.Add("SendArpWait", "-1");
			}
			catch (Exception)
			{
				// The caller never receives a half-built object it could dispose, so the base
				// resources are released here before the exception is rethrown.
				base.Dispose(true);
				throw;
			}
		}

		public override bool Load()
		{
			// Fields are converted only when the base load returns true; a false result leaves
			// every field unchanged.
			if (base.Load())
			{
				string debugLog = Get("DebugLog");
				if (!string.IsNullOrEmpty(debugLog))
				{
					// Only the exact string "1" turns debug logging on; values such as "true",
					// "01" or " 1" give false.
					m_bDebugLogMode = debugLog == "1";
				}
				else
				{
					m_bDebugLogMode = false;
				}
				string maxSaveHistories = Get("MaxSaveHistories");
				if (!string.IsNullOrEmpty(maxSaveHistories))
				{
					// An empty value keeps the current field value. Convert.ToUInt32 throws
					// FormatException for non-numeric text and OverflowException for negative or
					// too-large values. Such an exception leaves Load partway through, with
					// earlier fields already updated. The same applies to each numeric key below.
					m_MaxSaveHistories = Convert.ToUInt32(maxSaveHistories);
				}
				string maxShowHistories = Get("MaxShowHistories");
				if (!string.IsNullOrEmpty(maxShowHistories))
				{
					m_MaxShowHistories = Convert.ToUInt32(maxShowHistories);
				}
				string cameraDetectTimeout = Get("CameraDetectTimeout");
				if (!string.IsNullOrEmpty(cameraDetectTimeout))
				{
					m_CameraDetectTimeout = Convert.ToUInt32(cameraDetectTimeout);
				}
				string cameraDisconnectTimeout = Get("CameraDisConnectTimeout");
				if (!string.IsNullOrEmpty(cameraDisconnectTimeout))
				{
					m_CameraDisConnectTimeout = Convert.ToUInt32(cameraDisconnectTimeout);
				}
				string webHelpURL = Get("WebHelpURL");
				if (!string.IsNullOrEmpty(webHelpURL))
				{
					m_WebHelpURL = webHelpURL;
				}
				else
				{
					m_WebHelpURL = "";
				}
				string logonPopupShowTime = Get("LogonPopupShowTime");
				if (!string.IsNullOrEmpty(logonPopupShowTime))
				{
					m_LogonPopupShowTime = Convert.ToUInt32(logonPopupShowTime);
				}
				string startPopupShowTime = Get("StartPopupShowTime");
				if (!string.IsNullOrEmpty(startPopupShowTime))
				{
					m_StartPopupShowTime = Convert.ToUInt32(startPopupShowTime);
				}
				string maxPairingData = Get("MaxPairingData");
				if (!string.IsNullOrEmpty(maxPairingData))
				{
					m_MaxPairingData = Convert.ToUInt32(maxPairingData);
				}
				string importPCPort = Get("ImportPCPort");
				if (!string.IsNullOrEmpty(importPCPort))
				{
					// Ports use ToUInt16, so a value such as 70000 throws OverflowException
					// instead of wrapping.
					m_ImportPCPort = Convert.ToUInt16(importPCPort);
				}
				string pairingPCPort = Get("PairingPCPort");
				if (!string.IsNullOrEmpty(pairingPCPort))
				{
					m_PairingPCPort = Convert.ToUInt16(pairingPCPort);
				}
				string cameraPort = Get("CameraPort");
				if (!string.IsNullOrEmpty(cameraPort))
				{
					m_CameraPort = Convert.ToUInt16(cameraPort);
				}
				string localeName = Get("LocaleName");
				if (!string.IsNullOrEmpty(localeName))
				{
					m_LocaleName = localeName;
				}
				else
				{
					// An empty name does not stay empty: it reaches the final else of the locale
					// chain below, which replaces it with en-US.
					m_LocaleName = "";
				}
                string sendArpRetry = Get("SendArpRetry");
                if (!string.IsNullOrEmpty(sendArpRetry))
                {
                    // Any int, including negatives, is accepted here; an empty value keeps the
                    // default of -1.
                    m_SendArpRetry = Convert.ToInt32(sendArpRetry);
                }
                string sendArpWait = Get("SendArpWait");
                if (!string.IsNullOrEmpty(sendArpWait))
                {
                    m_SendArpWait = Convert.ToInt32(sendArpWait);
                }

				// The locale code comes from this name match, not from the file, so a LocaleCode
				// entry in the file has no effect. The comparison is case-sensitive, so "ja-jp" is
				// not matched and ends as en-US with 1033.
				if (m_LocaleName == "ja-JP")
				{
					m_LocaleCode = 1041u;
				}
				else if (m_LocaleName == "en-US")
				{
					m_LocaleCode = 1033u;
				}
				else if (m_LocaleName == "fr-FR")
				{
					m_LocaleCode = 1036u;
				}
				else if (m_LocaleName == "de-DE")
				{
					m_LocaleCode = 1031u;
				}
				else if (m_LocaleName == "es-ES")
				{
					m_LocaleCode = 3082u;
				}
				else if (m_LocaleName == "it-IT")
				{
					m_LocaleCode = 1040u;
				}
				else if (m_LocaleName == "zh-CN")
				{
					m_LocaleCode = 2052u;
				}
				else if (m_LocaleName == "ko-KR")
				{
					m_LocaleCode = 1042u;
				}
				else if (m_LocaleName == "pt-BR")
				{
					m_LocaleCode = 1046u;
				}
				else if (m_LocaleName == "ru-RU")
				{
					m_LocaleCode = 1049u;
				}
				else
				{
					// Any name not listed, including an empty one, resets both name and code
					// together, so the two always stay consistent.
					m_LocaleName = "en-US";
					m_LocaleCode = 1033u;
				}
				string webURL = Get("WebURL");
				if (!string.IsNullOrEmpty(webURL))
				{
					m_WebURL = webURL;
				}
				else
				{
					m_WebURL = "";
				}
				return true;
			}
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			// The class adds no resources of its own; both branches forward the disposing flag to
			// the base class.
			if (disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
