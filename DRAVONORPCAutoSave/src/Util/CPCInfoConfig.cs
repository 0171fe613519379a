/*
 * Keeps the PC's name in PCInfo.config. Load uses the stored name if there is one. Otherwise it
 * derives a name from the host name, or from a timestamp, and saves it back so later loads reuse
 * it.
 */
using System;
using System.Net;

namespace DRAVONOR.PCAutoSave.Util
{
	public class CPCInfoConfig : CBasicConfigFile
	{
		protected string m_PCName;

		public void PCName(string name)
		{
			m_PCName = name;
		}

		public string PCName()
		{
			return m_PCName;
		}

		public CPCInfoConfig(string rootPath)
			: base(rootPath, "PCInfo.config")
		{
			m_PCName = "";
			try
			{
				m_dicValues.Add("PCName", "");
			}
			catch (Exception)
			{
				base.Dispose(true);
				throw;
			}
		}

		public override bool Load()
		{
			if (base.Load())
			{
				// This is recorded before the name is chosen so that the save below runs only when
				// the file held no name.
				bool noStoredName = string.IsNullOrEmpty(Get("PCName"));
				string storedName = Get("PCName");
				if (!string.IsNullOrEmpty(storedName))
				{
					m_PCName = storedName;
				}
				else
				{
					string hostName = Dns.GetHostName();
					bool hasInvalidChar = false;
					bool allDigits = true;
					// Reading the first character throws IndexOutOfRangeException if the host name
					// is empty.
					char last = hostName[0];
					for (int i = 0; i < hostName.Length; i++)
					{
						int code = hostName[i];
						// Only ASCII digits, letters, '-' and '.' are allowed; the first other
						// character stops the scan.
						if ((code < 48 || code > 57) && (code < 97 || code > 122) && (code < 65 || code > 90) && code != 45 && code != 46)
						{
							hasInvalidChar = true;
							break;
						}
						if (code < 48 || code > 57)
						{
							allDigits = false;
						}
						last = (char)code;
					}
					// For example, a host name of "12345" (all digits), "my-pc-" (ends with '-')
					// or any name of 25 or more characters becomes "PC" followed by the local time
					// as twelve digits in yyyyMMddHHmm form.
					if (allDigits || hasInvalidChar || last == '-' || last == '.' || hostName.Length >= 25)
					{
						m_PCName = "PC";
						m_PCName += DateTime.Now.ToString("yyyyMMddHHmm");
					}
					else
					{
						m_PCName = hostName;
					}
				}
				if (noStoredName)
				{
					m_dicValues["PCName"] = m_PCName;
					Save();
				}
				return true;
			}
			return false;
		}

		protected override void Dispose(bool disposing)
		{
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
