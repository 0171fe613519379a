/*
 * Tracks camera pairings, each holding a camera name, MAC address, save folder and user name, with
 * one .dat file per camera in a shared folder. The file name carries the identity: the MAC address
 * as XX-XX-XX-XX-XX-XX, then '-', then the camera name. BuildFileFullPath writes this name and
 * Load(fullPath) parses it back. CCameraPairInfoList scans the folder for matching names and loads
 * an entry for each one. It finds entries by name and MAC text, creates new ones up to a limit,
 * and unlinks entries by deleting their files. The setters raise m_bModify and Unlink clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace DRAVONOR.PCAutoSave.Util
{
    /// <summary>
    /// カメラ認証情報基本クラス
    /// </summary>
    public partial class CCameraPairInfo : IDisposable
    {
        /// <summary>
        /// ファイル保存先(パス)
        /// </summary>
        protected string m_FilePath;

        /// <summary>
        /// カメラ名
        /// </summary>
        protected string m_CameraName;

        /// <summary>
        /// Macアドレス
        /// </summary>
        protected CMacAddress m_MacAddress;

        /// <summary>
        /// 保存先
        /// </summary>
        protected string m_SaveFolder;

        /// <summary>
        /// ユーザー名(UTF-8)
        /// </summary>
        protected string m_UserName;

        /// <summary>
        /// 更新フラグ
        /// </summary>
        protected bool m_bModify;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイル保存先(パス)</param>
        public
        CCameraPairInfo(string filePath)
        {
            m_FilePath = filePath;
            m_CameraName = "";
            m_SaveFolder = "";
            m_UserName = "";
            m_bModify = false;
            // The folder path is made to end in a backslash so that BuildFileFullPath can append
            // the file name directly.
            if (!m_FilePath.EndsWith("\\") == true)
            {
                m_FilePath += "\\";
            }
        }

        private void IMP() { }

        /// <summary>
        /// 指定したパスから情報を読み込みます
        /// </summary>
        /// <param name="fullPath">ファイルのフルパス</param>
        /// <returns>成否</returns>
        public
        bool Load(string fullPath)
        {
            string path = Path.GetDirectoryName(fullPath);
            // Load replaces the folder given to the constructor with the directory of fullPath,
            // again ending in a backslash.
            m_FilePath = path;
            if (!path.EndsWith("\\") == true)
            {
                m_FilePath += "\\";
            }

            //ファイル名からMacアドレスとカメラ名を取得する
            string filename = Path.GetFileNameWithoutExtension(fullPath);
            // The name is split by position: characters 0-16 are the MAC text, character 17 is the
            // '-' separator, and the rest is the camera name. So "0A-1B-2C-3D-4E-5F-Cam1" gives
            // MAC "0A-1B-2C-3D-4E-5F" and name "Cam1". A name shorter than 18 characters makes
            // Substring throw.
            m_MacAddress = new CMacAddress(filename.Substring(0, 17));
            m_CameraName = filename.Substring(18);

            // Once the identity is taken from the file name, this hands over to the parameterless
            // Load and returns its result.
            return Load();
        }

        /// <summary>
        /// 関連付けを解除します
        /// </summary>
        /// <returns>成否</returns>
        /// <remarks>保存してあるファイルを削除する(dat</remarks>
        public
        bool Unlink()
        {
            bool ret = false;
            try
            {
                // The path is rebuilt from the current MAC and camera name, so changing either
                // with a setter before Unlink points it at a different file.
                String fullpath = BuildFileFullPath();
                File.Delete(fullpath);

                //remarks：.hstファイルは存在しないことがある
                File.Delete(fullpath.Replace(".dat", ".hst"));

                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            // The modified flag is cleared whether or not the deletes succeeded.
            m_bModify = false;

            return ret;
        }

        /// <summary>
        /// カメラ名を取得
        /// </summary>
        /// <returns>カメラ名</returns>
        public
        string GetCameraName()
        {
            return m_CameraName;
        }

        /// <summary>
        /// Macアドレスを取得
        /// </summary>
        /// <returns>Macアドレス</returns>
        public
        CMacAddress GetMacAddress()
        {
            return m_MacAddress;
        }

        /// <summary>
        /// 取り込み先を取得
        /// </summary>
        /// <returns>取り込み先</returns>
        public
        string GetSaveFolder()
        {
            return m_SaveFolder;
        }

        /// <summary>
        /// ユーザー名を取得
        /// </summary>
        /// <returns>ユーザー名</returns>
        public
        string GetUserName()
        {
            return m_UserName;
        }

        /// <summary>
        /// カメラ名を設定
        /// </summary>
        /// <param name="name">カメラ名</param>
        public
        void SetCameraName(string name)
        {
            m_CameraName = name;
            m_bModify = true;
        }

        /// <summary>
        /// Macアドレスを設定
        /// </summary>
        /// <param name="address">Macアドレス</param>
        public
        void SetMacAddress(CMacAddress address)
        {
            // The object is stored by reference, not copied, so later changes made through the
            // caller's reference show up in this entry.
            m_MacAddress = address;
            m_bModify = true;
        }

        /// <summary>
        /// 取り込み先を設定
        /// </summary>
        /// <param name="path">取り込み先</param>
        public
        void SetSaveFolder(string path)
        {
            m_SaveFolder = path;
            m_bModify = true;
        }

        /// <summary>
        /// ユーザー名を設定
        /// </summary>
        /// <param name="name">ユーザー名</param>
        public
        void SetUserName(string name)
        {
            m_UserName = name;
            m_bModify = true;
        }

        /// <summary>
        /// 保存ファイルのフルパスを作成
        /// </summary>
        /// <returns>フルパス</returns>
        private
        string BuildFileFullPath()
        {
            // The result mirrors what Load(fullPath) parses: the folder, the MAC text from
            // ToHexString with ':' turned into '-', a '-', the camera name and ".dat". For
            // example, folder\0A-1B-2C-3D-4E-5F-Cam1.dat.
            StringBuilder fullpath = new StringBuilder();
            fullpath.Append(m_FilePath);
            fullpath.Append(m_MacAddress.ToHexString());
            fullpath.Append("-");
            fullpath.Append(m_CameraName);
            fullpath.Append(".dat");

            return fullpath.ToString();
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
    };

    /// <summary>
    /// カメラ認証のリストクラス
    /// </summary>
    public class CCameraPairInfoList : IDisposable
    {
       	/// <summary>
		/// ファイル保存先(パス)
		/// </summary>
		protected string m_DirPath;

        /// <summary>
		/// 登録可能最大数
		/// </summary>
		protected uint m_MaxPairingItems ;

        /// <summary>
		/// カメラ認証リスト
		/// </summary>
		protected List<CCameraPairInfo>	m_vecPairList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="maxItems">登録可能最大数</param>
        /// <param name="filePath">ファイル保存先(パス)</param>
        public
        CCameraPairInfoList(uint maxItems,string filePath)
        {
            m_DirPath = filePath;
            m_MaxPairingItems = maxItems;
            // The trailing backslash matters because every CCameraPairInfo created by this list is
            // given this same folder.
            if (!m_DirPath.EndsWith("\\") == true)
            {
                m_DirPath += "\\";
            }

            m_vecPairList = new List<CCameraPairInfo>();
        }

        private void IMP() { }

        /// <summary>
        /// 設定済みカメラ情報を読み込みます
        /// </summary>
        /// <returns>成否</returns>
        public
        bool Load()
        {
            // The list is rebuilt from the folder on every call. Directory.GetFiles sits outside
            // any try, so a missing folder surfaces as an exception rather than false.
            m_vecPairList.Clear();
            bool result = true;
            string[] files;
            files = Directory.GetFiles(m_DirPath, "*.dat");

            //取得したファイルから検索開始
            foreach(string file in files)
            {
                //ファイル名が一致したら、CCameraPairInfoのインスタンスを生成し、
                //ファイルのパスを引数で与え、Load関数を呼びだす
                String filename =Path.GetFileNameWithoutExtension(file);
                // The pattern needs six hex pairs each followed by '-', so every accepted name is
                // at least 18 characters long and Load(fullPath) can cut it at fixed positions.
                Regex regex = new Regex(@"^[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-");
                if(regex.IsMatch(filename))
                {
                    CCameraPairInfo param = new CCameraPairInfo(m_DirPath);
                    // An entry whose Load fails is still added to the list. The non-short-circuit
                    // &= keeps loading the remaining files but makes the overall result false.
                    result &= param.Load(file);
                    m_vecPairList.Add(param);
                }

            }

            return result;
        }

        /// <summary>
        /// 設定済みカメラ情報を保存する
        /// </summary>
        /// <returns>成否</returns>
        public
        bool Save()
        {
            bool result = true;
            foreach(CCameraPairInfo cInfo in m_vecPairList)
            {
                // &= calls Save on every entry even after one fails, and the result is true only
                // if all of them succeeded.
                result &= cInfo.Save();
            }

            return result;
        }

        /// <summary>
        /// 関連付けを解除します。
        /// </summary>
        /// <param name="cameraName">カメラ名</param>
        /// <param name="macAddress">Macアドレス</param>
        /// <returns>成否</returns>
        public
        bool Unlink(string cameraName, string macAddress)
        {
            // result starts as true, so when no entry matches, the method reports success without
            // deleting anything.
            bool result = true;
            foreach (CCameraPairInfo pInfo in m_vecPairList)
            {
                CMacAddress cMAC = pInfo.GetMacAddress();
                // Matching needs the exact camera name and the MAC text exactly as stored,
                // compared as strings. So "0a-1b-2c-3d-4e-5f" does not match an entry stored as
                // "0A-1B-2C-3D-4E-5F", and a ':'-separated argument is not converted.
                if ((pInfo.GetCameraName() == cameraName) && (cMAC.op_Equality(macAddress)))
                {
                    result = pInfo.Unlink();
                    // If the files could not be deleted, the entry stays in the list and the
                    // search moves on, so a later successful match can still change result.
                    if (result == false)
                    {
                        continue;
                    }
                    // Removing from the list inside the foreach works here only because break
                    // leaves the loop straight after.
                    m_vecPairList.Remove(pInfo);
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 指定のカメラ認証情報をリストから探します
        /// </summary>
        /// <param name="cameraName">カメラ名</param>
        /// <param name="macAddress">Macアドレス</param>
        /// <returns>カメラ認証情報</returns>
        /// <remarks>見つからない場合はnull</remarks>
        public
        CCameraPairInfo Find(string cameraName, string macAddress)
        {
            // A null or empty MAC is treated as all zeros, so Find("Cam1", "") looks for
            // "00-00-00-00-00-00".
            if (string.IsNullOrEmpty(macAddress))
            {
                macAddress = "00-00-00-00-00-00";
            }
            foreach (CCameraPairInfo pInfo in m_vecPairList)
            {
                CMacAddress cmac = pInfo.GetMacAddress();
                if ((pInfo.GetCameraName() == cameraName) && (cmac.op_Equality(macAddress)))
                {
                    return pInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// リストを取得
        /// </summary>
        /// <returns>リスト</returns>
        public
        List<CCameraPairInfo> GetList()
        {
            // Returns the live list, so additions or removals made by the caller change this
            // object's contents.
            return m_vecPairList;
        }

        /// <summary>
        /// 添え字でアクセス
        /// </summary>
        /// <param name="index">添え字(登録順0～)</param>
        /// <returns>認証情報</returns>
        /// <remarks>リスト外はnull</remarks>
        public
        CCameraPairInfo op_Subscript(uint index)
        {
            // The index is unsigned, so only the upper bound is checked; any index at or past
            // Count returns null.
            if (index < m_vecPairList.Count)
            {
                return m_vecPairList[(int)index];
            }
            return null;
        }

        /// <summary>
        /// 認証情報を作ってリストに登録する
        /// </summary>
        /// <param name="cameraName">カメラ名</param>
        /// <param name="macAddress">Macアドレス</param>
        /// <param name="savePath">保存先</param>
        /// <param name="userName">ユーザー名</param>
        /// <returns>登録した認証情報</returns>
        /// <remarks>リストの上限に達してえる場合はnull
        ///既に登録済みの場合もnull</remarks>
        public
        CCameraPairInfo CreateNew(string cameraName, string macAddress, string savePath, string userName)
        {
            // A pairing with the same name and MAC text is refused with null before the size limit
            // is checked.
            if (Find(cameraName, macAddress) != null)
            {
                return null;
            }

            //上位にリストが上限に達しているかを判定
            if (m_vecPairList.Count < m_MaxPairingItems)
            {
                CCameraPairInfo pInfo;

                // The entry takes the folder; Save names its file from the address and camera name.
                pInfo = new CCameraPairInfo(m_DirPath);
                // Each setter sets m_bModify, so the new entry starts out marked as modified;
                // nothing is written to disk here.
                pInfo.SetCameraName(cameraName);
                pInfo.SetMacAddress(new CMacAddress(macAddress));
                pInfo.SetSaveFolder(savePath);
                pInfo.SetUserName(userName);
                m_vecPairList.Add(pInfo);

                return pInfo;
            }

            return null;
        }

        /// <summary>
        /// リストのサイズを変更
        /// </summary>
        /// <param name="max">最大使用数</param>
        public
        void SetMaxPairingItems(uint max)
        {
            // Only the limit changes. Entries above a lowered limit stay in the list, and
            // CreateNew refuses new ones until the count drops below the limit.
            m_MaxPairingItems = max;
        }

        /// <summary>
        /// 認証情報ファイルか確認
        /// </summary>
        /// <param name="file">フルパス</param>
        /// <returns>判定結果</returns>
        /// <remarks>「??-??-??-??-??-??-???」??は16進文字を指定</remarks>
        protected
        bool IsMatch(string file)
        {
            String filename = Path.GetFileNameWithoutExtension(file);
            // This is the same pattern Load checks inline: six hex pairs each followed by '-',
            // anchored at the start of the name without extension.
            Regex regex = new Regex(@"^[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-[0-9a-fA-F]{2}-");

            return regex.IsMatch(filename);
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

    };
}
