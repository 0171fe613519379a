/*
 * Holds three 64-bit counters describing a directory's contents: number of files, number of
 * subdirectories and size on disk.
 */
using System.Windows.Forms;

using DRAVONOR.PCAutoSave.Util;
using Microsoft.Win32;


namespace DRAVONOR
{
    /************************
     *
     * DirStats構造体
     *   ファイル数、サブディレクトリ数、ディスクサイズ
     *
     ************************/
    internal struct DirStats
    {
        public long NumOfFiles;
        public long NumOfSubdirs;
        public long DiskSize;
    }
}
