/*
 * Checks write access by really creating a randomly named file in the folder and having it deleted
 * on close. Any failure, such as a missing folder, denied access or read-only media, gives false.
 */
using System;
using System.IO;

namespace DRAVONOR.PCAutoSave.Util
{
    /// <summary>
    /// フォルダのアクセス権確認クラス
    /// </summary>
    public static class CFilePermission
    {
        /// <summary>
        /// このユーザーがフォルダにファイルを作成できるか確認します
        /// </summary>
        /// <param name="folder">フォルダ</param>
        /// <returns>作成できればtrue</returns>
        public static bool HaveWriteAccess(string folder)
        {
            try
            {
                // 一時ファイルを作成し、閉じると同時に削除する
                using (new FileStream(folder + "\\" + Path.GetRandomFileName(), FileMode.CreateNew,
                    FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
