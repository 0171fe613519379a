/*
 * Keeps settings as string key/value pairs in a dictionary and reads or writes them as Key=Value
 * lines in a text file. The file's path is m_RootPath and m_FileName joined by a backslash.
 * Subclasses create it through the protected constructor, may Set defaults, then call Load to lay
 * the file's values over them; Save writes the whole dictionary back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DRAVONOR.PCAutoSave.Util
{
    /// <summary>
    /// 設定ファイル基本クラス
    /// </summary>
    public class CBasicConfigFile : IDisposable
    {
        /// <summary>ファイルのパス</summary>
        protected string m_RootPath;

        /// <summary>ファイル名</summary>
        protected string m_FileName;

        /// <summary>辞書</summary>
        /// <remarks>キー、値</remarks>
        protected Dictionary<string, string> m_dicValues;

        private void IMP() { }

        public
        string Get(string Key)
        {
            // A missing key returns null, which callers can tell apart from a key stored with an
            // empty value.
            if (m_dicValues.ContainsKey(Key) == true)
            {
                return m_dicValues[Key];
            }
            return null;
        }

        public
        void Set(string Key, string Val)
        {
            // Overwrites an existing key instead of throwing, as Dictionary.Add would on a
            // duplicate.
            if (m_dicValues.ContainsKey(Key) == true)
            {
                m_dicValues[Key] = Val;
            }
            else
            {
                m_dicValues.Add(Key, Val);
            }
        }

        /// <summary>
        /// 設定ファイルを読み込みます
        /// </summary>
        /// <returns>成否</returns>
        /// <remarks>Key=Value の行を既定値の上に読み込む</remarks>
        public virtual
        bool Load()
        {
            try
            {
                foreach (string line in File.ReadAllLines(m_RootPath + "\\" + m_FileName))
                {
                    int pos = line.IndexOf('=');
                    // pos > 0 skips lines with no '=' and lines that start with '=', which would
                    // give an empty key. Only the first '=' splits, so "Dir = C:\a=b" gives key
                    // "Dir" and value "C:\a=b". A key repeated later in the file overwrites the
                    // earlier one.
                    if (pos > 0)
                    {
                        Set(line.Substring(0, pos).Trim(), line.Substring(pos + 1).Trim());
                    }
                }
            }
            catch (Exception)
            {
                // Lines applied before an exception stay in the dictionary, so a false result can
                // still leave some values changed.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設定ファイルを保存します
        /// </summary>
        /// <returns>成否</returns>
        public
        bool Save()
        {
            try
            {
                // false means the file is overwritten rather than appended to, and its lines
                // follow the dictionary's enumeration order.
                using (StreamWriter writer = new StreamWriter(m_RootPath + "\\" + m_FileName, false))
                {
                    foreach (KeyValuePair<string, string> pair in m_dicValues)
                    {
                        writer.WriteLine("{0}={1}", pair.Key, pair.Value);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected
        CBasicConfigFile(string rootPath, string fileName)
        {
            m_RootPath = rootPath;
            m_FileName = fileName;
            m_dicValues = new Dictionary<string, string>();
        }

        /// <summary>
        /// 各種アンマネージドリソースの解放処理
        /// </summary>
        ///<param name="disposing">
        /// true :明示的に解放する(マネージド&アンマネージド)
        /// false：デストラクタによる解放(アンマネージドのみ)
        /// </param>
        protected virtual
        void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// 各種リソースの解放処理(マネージド&アンマネージド)
        /// </summary>
        public
        void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
