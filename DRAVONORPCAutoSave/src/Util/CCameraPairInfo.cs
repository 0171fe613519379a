/*
 * Stores a pair's save folder and user name as the first two UTF-8 lines of the file named by
 * BuildFileFullPath. Both methods clear m_bModify only on success and turn every exception into
 * false.
 */
using System;
using System.IO;
using System.Text;

namespace DRAVONOR.PCAutoSave.Util
{
    /// <summary>
    /// カメラ認証情報基本クラス(ファイル入出力)
    /// </summary>
    /// <remarks>ファイルは1行目に保存先、2行目にユーザー名(UTF-8)</remarks>
    public partial class CCameraPairInfo
    {
        /// <summary>
        /// 保存ファイルから保存先とユーザー名を読み込みます
        /// </summary>
        /// <returns>成否(ファイルが無い場合はfalse)</returns>
        public
        bool Load()
        {
            try
            {
                // The file is read before any field is assigned, so a failed read leaves both
                // fields unchanged.
                string[] lines = File.ReadAllLines(BuildFileFullPath(), Encoding.UTF8);
                // Missing lines give empty strings; an empty file loads as success with both
                // fields "". Lines after the second are ignored.
                m_SaveFolder = (lines.Length > 0) ? lines[0] : "";
                m_UserName = (lines.Length > 1) ? lines[1] : "";
                m_bModify = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存先とユーザー名をファイルに保存します
        /// </summary>
        /// <returns>成否</returns>
        public
        bool Save()
        {
            try
            {
                // Overwrites the whole file. Encoding.UTF8 writes a byte-order mark, which
                // ReadAllLines with the same encoding strips again.
                File.WriteAllLines(BuildFileFullPath(), new string[] { m_SaveFolder, m_UserName }, Encoding.UTF8);
                m_bModify = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    };
}
