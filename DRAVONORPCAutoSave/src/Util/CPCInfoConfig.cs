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
				// Checked before the name is derived, so the file is written only when it had no
				// name. A stored name is never overwritten.
				bool flag = string.IsNullOrEmpty(Get("PCName"));
				string text = Get("PCName");
				if (!string.IsNullOrEmpty(text))
				{
					m_PCName = text;
				}
				else
				{
					// The host name is used only if it is made of ASCII letters, digits, '-' and
					// '.'. It must also not be all digits, must not end in '-' or '.', and must be
					// shorter than 25 characters. Otherwise a time-based name such as
					// "PC202401011230" is built.
					string hostName = Dns.GetHostName();
					bool flag2 = false;
					bool flag3 = true;
					char c = hostName[0];
					for (int i = 0; i < hostName.Length; i++)
					{
						int num = hostName[i];
						if ((num < 48 || num > 57) && (num < 97 || num > 122) && (num < 65 || num > 90) && num != 45 && num != 46)
						{
							flag2 = true;
							break;
						}
						if (num < 48 || num > 57)
						{
							flag3 = false;
						}
						// Tracks the last character for the ending check; it is not updated after
						// a disallowed character is found.
						c = (char)num;
					}
					if (flag3 || flag2 || c == '-' || c == '.' || hostName.Length >= 25)
					{
						DateTime now = DateTime.Now;
						m_PCName = "PC";
						m_PCName += now.ToString("yyyyMMddHHmm");
					}
					else
					{
						m_PCName = hostName;
					}
				}
				if (flag)
				{
					m_dicValues["PCName"] = m_PCName;
					// Persists the derived name so the next load reuses it instead of deriving a
					// new time-based one.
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
