/*
 * Describes the binary import-history record and its parts. ImportResult holds the result codes
 * and tagSYSTEMTIME mirrors the Windows SYSTEMTIME layout. tagIMPORT_RECORD is a sequential struct
 * whose text fields are inline fixed buffers, which makes the whole record a single fixed-size
 * block that can be copied to and from bytes. ConvEngin turns a stored timestamp into a local
 * DateTime.
 */
using System;
using System.Runtime.InteropServices;

namespace DRAVONOR.PCAutoSave
{
    /// <summary>
    /// 取り込み結果(終了=0、中断=1、取り込み中=2)
    /// </summary>
    public enum ImportResult : uint
    {
        Finished = 0,
        Aborted = 1,
        Importing = 2
    }

    /// <summary>
    /// 取り込み結果の詳細情報
    /// </summary>
    public enum ImportResultDetai : uint
    {
        None = 0
    }

    /// <summary>
    /// ローカル時刻(SYSTEMTIME形式)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct tagSYSTEMTIME
    {
        /// <summary>
        /// Eight ushorts in Windows SYSTEMTIME order, 16 bytes in total; the field order is part of
        /// the file format.
        /// </summary>
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    /// <summary>
    /// 取り込み履歴ファイルの1レコード。ファイルはこのレコードの並び
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct tagIMPORT_RECORD
    {
        public ushort wVersion;
        /// <summary>
        /// An inline buffer of 64 UTF-16 chars (128 bytes) that sits inside the struct rather than
        /// being a reference, so changing any length changes the record size and the file layout.
        /// </summary>
        public fixed char szCameraName[64];
        public uint dwTotalFiles;
        public uint dwTargetFiles;
        public uint dwCopiedFiles;
        public fixed char szCopyPath[260];
        public uint dwResultDetail;
        public uint dwResultStatus;
        public fixed char szUsername[257];
        /// <summary>
        /// The six raw bytes of the MAC address, not its text form.
        /// </summary>
        public fixed byte abMacAddress[6];
        public tagSYSTEMTIME StartTime;
        public tagSYSTEMTIME StopTime;
    }

    /// <summary>
    /// 時刻変換
    /// </summary>
    public static class ConvEngin
    {
        /// <summary>
        /// ローカル時刻をDateTimeに変換します
        /// </summary>
        public static unsafe DateTime LocalTime2DateTime(tagSYSTEMTIME* time)
        {
            // wDayOfWeek is not used. Zero or out-of-range parts, such as an all-zero time with
            // month 0, make DateTime's constructor throw.
            return new DateTime(time->wYear, time->wMonth, time->wDay, time->wHour, time->wMinute,
                time->wSecond, time->wMilliseconds, DateTimeKind.Local);
        }
    }
}
