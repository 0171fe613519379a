/*
 * Reads fixed-size binary import records from a history file and turns each one into a managed
 * CImportRecord. CImportHistory.RewindLoad seeks to the last records in the file and reads them
 * into one buffer. It then pins the buffer and passes a pointer to each tagIMPORT_RECORD to the
 * CImportRecord constructor, adding the records newest first. Each record copies the struct's
 * counts, strings, result codes and MAC bytes into its own fields, and also keeps its file path
 * and byte offset. The list belongs to CImportHistory and is rebuilt from empty on every load.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DRAVONOR.PCAutoSave
{
    /// <summary>
    /// Holds one import record. Its fields are private and the class exposes only getters, so
    /// nothing changes a record after it is constructed.
    /// </summary>
    public class CImportRecord : IDisposable
    {
        private uint m_Version;

        /// <summary>
        /// 取り込み開始時刻
        /// </summary>
        private DateTime m_StartDate;

        /// <summary>
        /// 取り込み終了時刻
        /// </summary>
        private DateTime m_CompleteDate;

        /// <summary>
        /// カメラ名
        /// </summary>
        private string m_CameraName;

        /// <summary>
        /// Macアドレス
        /// </summary>
        private Util.CMacAddress m_MACAddress;

        /// <summary>
        /// カメラ内の総ファイル数
        /// </summary>
        private uint m_NumOfInCamera;

        /// <summary>
        /// 取り込み対象ファイル数
        /// </summary>
        private uint m_NumOfTarget;

        /// <summary>
        /// 取り込み成功したファイル数
        /// </summary>
        private uint m_NumOfCopied;

        /// <summary>
        /// 保存先
        /// </summary>
        private string m_SavePath;

        /// <summary>
        /// 詳細情報
        /// </summary>
        private ImportResultDetai m_ResultDetail;

        /// <summary>
        /// 取り込み結果
        /// </summary>
        private ImportResult m_ResultStatus;

        /// <summary>
        /// ユーザ名
        /// </summary>
        private string m_UserName;

        /// <summary>
        /// ファイルの保存場所
        /// </summary>
        private string m_FileFullPath;

        /// <summary>
        /// 取り込み履歴書き込みファイルオフセット(bytes)
        /// </summary>
        private uint m_WriteOffsetBytes;
        public
            unsafe CImportRecord(string path, uint offset, tagIMPORT_RECORD *recBuff)
        {
            // Every field is copied out of the struct, so the record stays usable after the buffer
            // it was read from is unpinned and released.
            m_Version = recBuff->wVersion;
            m_CameraName = new string(recBuff->szCameraName);
            m_NumOfInCamera = recBuff->dwTotalFiles;
            m_NumOfTarget = recBuff->dwTargetFiles;
            m_NumOfCopied = recBuff->dwCopiedFiles;
            m_SavePath = new string(recBuff->szCopyPath);
            // The raw result words are cast straight to the enums; a value with no matching member
            // is kept as a plain number.
            m_ResultDetail = (ImportResultDetai)recBuff->dwResultDetail;
            m_ResultStatus = (ImportResult)recBuff->dwResultStatus;
            m_UserName = new string(recBuff->szUsername);
            // The path and byte offset tie the record back to its place in the file. RewindLoad
            // passes the record index times the struct size, so with a 100-byte struct the record
            // at index 7 gets offset 700.
            m_FileFullPath = path;
            m_WriteOffsetBytes = offset;

            // The six MAC bytes are printed as two-digit uppercase hex joined by '-', so
            // 0x0A,0x1B,0x2C,0x3D,0x4E,0x5F becomes "0A-1B-2C-3D-4E-5F". CMacAddress then parses
            // that string back into its own byte array.
            m_MACAddress = new Util.CMacAddress(string.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}",
                recBuff->abMacAddress[0],
                recBuff->abMacAddress[1],
                recBuff->abMacAddress[2],
                recBuff->abMacAddress[3],
                recBuff->abMacAddress[4],
                recBuff->abMacAddress[5]));

            // ConvEngin.LocalTime2DateTime receives the address of each time field inside the
            // struct, not a copy of it.
            m_StartDate = ConvEngin.LocalTime2DateTime(&recBuff->StartTime);
            m_CompleteDate = ConvEngin.LocalTime2DateTime(&recBuff->StopTime);
        }

        /// <summary>
        /// Builds an empty record for the given file, with zero counts and offset and empty
        /// strings. The two dates stay at default(DateTime) and the MAC address stays null, because
        /// this constructor never assigns them.
        /// </summary>
        public
        CImportRecord(string path)
        {
            m_Version = 0x01000000;
            m_CameraName = "";
            m_NumOfInCamera = 0;
            m_NumOfTarget = 0;
            m_NumOfCopied = 0;
            m_SavePath = "";
            m_ResultDetail = 0;
            m_ResultStatus = 0;
            m_UserName = "";
            m_FileFullPath = path;
            m_WriteOffsetBytes = 0;
        }

        private void IMP() { }

        /// <summary>
        /// 取り込み開始時刻を取得
        /// </summary>
        /// <returns>取り込み開始時刻</returns>
        public
        DateTime GetStartDate()
        {
            return m_StartDate;
        }

        /// <summary>
        /// 取り込んだ時刻を取得
        /// </summary>
        /// <returns>取り込んだ時刻</returns>
        public
        DateTime GetCompleteDate()
        {
            return m_CompleteDate;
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
        Util.CMacAddress GetMacAddress()
        {
            return m_MACAddress;
        }

        /// <summary>
        /// カメラ内の総ファイル数を取得
        /// </summary>
        /// <returns>カメラ内の総ファイル数</returns>
        public
        uint GetNumOfInCamera()
        {
            return m_NumOfInCamera;
        }

        /// <summary>
        /// 取り込み対象ファイル数を取得
        /// </summary>
        /// <returns>取り込み対象ファイル数</returns>
        public
        uint GetNumOfTarget()
        {
            return m_NumOfTarget;
        }

        /// <summary>
        /// 取り込み成功したファイル数を取得
        /// </summary>
        /// <returns>取り込み成功したファイル数</returns>
        public
        uint GetNumOfCopied()
        {
            return m_NumOfCopied;
        }

        /// <summary>
        /// 取り込み先を取得
        /// </summary>
        /// <returns>取り込み先</returns>
        public
        string GetSavePath()
        {
            return m_SavePath;
        }

        /// <summary>
        /// 詳細情報を取得
        /// </summary>
        /// <returns>詳細情報</returns>
        public
        int GetResultDetail()
        {
            // Returns the stored enum as its underlying number, so callers compare against int
            // values rather than ImportResultDetai members.
            return (int)m_ResultDetail;
        }

        /// <summary>
        /// 取り込み結果を取得
        /// </summary>
        /// <returns>取り込み結果</returns>
        public
        int GetResult()
        {
            return (int)m_ResultStatus;
        }

        /// <summary>
        /// ユーザ名を取得
        /// </summary>
        /// <returns></returns>
        public
        string GetUserName()
        {
            return m_UserName;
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
            // Dispose(true) only reaches IMP, whose body is empty, so disposing a record releases
            // nothing and its getters keep returning the same values.
            if (disposing == true)
            {
                IMP();
            }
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
    /// 取り込み履歴情報ファイルクラス
    /// </summary>
    public class CImportHistory : IDisposable
    {
        /// <summary>
        /// 取り込み履歴情報
        /// </summary>
        /// <remarks>vector</remarks>
        protected List<CImportRecord> m_History;

        /// <summary>
        /// ファイルの保存場所
        /// </summary>
        protected string m_FileFullPath;

        /// <summary>
        /// 最大ロード可能数
        /// </summary>
        protected uint m_MaxLoadRecords;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルの保存場所</param>
        /// <param name="maxRecs">最大ロード可能数</param>
        public
        CImportHistory(string path, uint maxRecs)
        {
            // The list is created with room for maxRecs entries, so loading up to that many
            // records does not make it grow.
            m_FileFullPath = path;
            m_MaxLoadRecords = maxRecs;
            m_History = new List<CImportRecord>((int)maxRecs);
        }

        private void Reset()
        {
            m_History.Clear();
        }

        /// <summary>
        /// 取り込み履歴リストを取得
        /// </summary>
        /// <returns>リストオブジェクト</returns>
        public
        List<CImportRecord> GetList()
        {
            return m_History;
        }

        /// <summary>
        /// 添え字でアクセス
        /// </summary>
        /// <param name="index">添え字(0～)</param>
        /// <returns>履歴</returns>
        /// <remarks>範囲外はnull</remarks>
        public
        CImportRecord op_Subscript(uint index)
        {
            // The index is unsigned, so only the upper bound needs checking; any index at or past
            // Count returns null instead of throwing.
            if (index < m_History.Count)
            {
                return m_History[(int)index];
            }
            return null;
        }

        /// <summary>
        /// ファイル末尾から指定数の履歴を読み込みます(新しい順)
        /// </summary>
        /// <param name="count">読み込む数</param>
        /// <returns>成否(ファイルが無い場合はfalse)</returns>
        public unsafe
        bool RewindLoad(uint count)
        {
            // The list is emptied first, so after a failed load none of the previous load's
            // records remain.
            Reset();
            try
            {
                // FileShare.ReadWrite lets the file open even while another handle has it open for
                // writing.
                using (FileStream stream = new FileStream(m_FileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    int size = sizeof(tagIMPORT_RECORD);
                    // Integer division counts only whole records, so a partial record at the end
                    // of the file is ignored.
                    long total = stream.Length / size;
                    // total - count is computed as a long, so asking for more records than exist
                    // gives a negative value that Math.Max raises to 0. For example, with 10
                    // records, count 3 gives first = 7 and count 20 gives first = 0, which loads
                    // all 10. A count of 0 gives first = total, an empty buffer, and an empty list
                    // with true.
                    long first = Math.Max(0, total - count);
                    byte[] data = new byte[(total - first) * size];
                    // Seeks to the first wanted record so that only the tail of the file is read.
                    stream.Seek(first * size, SeekOrigin.Begin);
                    int read = 0;
                    // Read may return fewer bytes than requested, so the loop keeps reading into
                    // the rest of the buffer until it is full.
                    while (read < data.Length)
                    {
                        read += stream.Read(data, read, data.Length - read);
                    }
                    // Pinning the array keeps its address fixed while pointers into it are handed
                    // to the record constructor.
                    fixed (byte* p = data)
                    {
                        // Counting i down from the last record makes m_History newest first. Here
                        // i is the record's index in the file and i - first is its slot in the
                        // buffer. With first = 7, record 9 is read from slot 2 and given file
                        // offset 9 * size.
                        for (long i = total - 1; i >= first; i--)
                        {
                            m_History.Add(new CImportRecord(m_FileFullPath, (uint)(i * size),
                                (tagIMPORT_RECORD*)(p + (i - first) * size)));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, a missing file included, is reported only as false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Historyリストをクリア
        /// </summary>
        protected
        void ClearList()
        {
            // Empties the same list object that GetList hands out, so callers holding it see it
            // become empty.
            m_History.Clear();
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
            if (disposing == true)
            {
                // Disposing clears the shared list, so a list obtained earlier from GetList is
                // emptied as well.
                m_History.Clear();
            }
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
