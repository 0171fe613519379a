using System;
using System.Linq;

namespace DRAVONOR.PCAutoSave.Util
{
    /// <summary>
    /// MACアドレスクラス
    /// </summary>
    /// <remarks>MACアドレスをバイナリと文字列で保持する</remarks>
    public class CMacAddress : IDisposable
    {
        /// <summary>
        /// バイナリのMACアドレス
        /// </summary>
        private byte[] m_Bin;

        /// <summary>
        /// 文字列のMACアドレス
        /// </summary>
        /// <remarks>XX-XX-XX-XX-XX-XX</remarks>
        private string m_Str;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="src">対象のMacアドレス</param>
        /// <remarks>バイナリフォームのMackアドレスから文字列生成</remarks>
        public
        CMacAddress(byte[] src)
        {
            m_Bin = src;
            // ConvToStr writes its result straight into m_Str, and its second argument is not
            // read. src needs at least six bytes, e.g. 0x0A,0x1B,0x2C,0x3D,0x4E,0x5F gives
            // "0A-1B-2C-3D-4E-5F".
            ConvToStr(src, m_Str);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="src">対象のMacアドレス</param>
        /// <remarks>文字列のMackアドレスからバイナリ生成</remarks>
        public
        CMacAddress(string src)
        {
            // Colons become hyphens so the stored string and the split in ConvToBin use one
            // separator, e.g. "0A:1B:2C:3D:4E:5F" becomes "0A-1B-2C-3D-4E-5F".
            if (src.Contains(":") == true)
            {
                src = src.Replace(':', '-');
            }
            // m_Str must be set before ConvToBin, because ConvToBin converts only when m_Str is
            // non-empty.
            m_Str = src;
            // Each hyphen-separated part fills one byte, so more than six parts throw
            // IndexOutOfRangeException.
            m_Bin = new byte[6];
            ConvToBin(src, m_Bin);
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="src">対象のMacアドレス</param>
        public
        CMacAddress(CMacAddress src)
        {
            m_Str = src.m_Str;
            // The bytes are copied, so a later assignment to either object leaves the other as it is.
            m_Bin = (byte[])src.m_Bin.Clone();
            if (string.IsNullOrEmpty(m_Str) == true)
            {
                ConvToStr(m_Bin, m_Str);
            }
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public
        CMacAddress()
        {
            m_Str = "";
            m_Bin = new byte[6];
        }

        private void IMP() { }

        /// <summary>
        /// 等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">Macアドレスのバイナリ</param>
        /// <returns>判定結果</returns>
        public
        bool op_Equality(byte[] src)
        {
            // Bytes are compared element by element, and a null array counts as unequal instead of
            // throwing.
            return src != null && m_Bin.SequenceEqual(src);
        }

        /// <summary>
        /// 等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">Macアドレスの文字列</param>
        /// <returns>判定結果</returns>
        public
        bool op_Equality(string src)
        {
            // This is an exact string compare, so case and separator matter: "0a-1b-2c-3d-4e-5f"
            // does not equal "0A-1B-2C-3D-4E-5F".
            return m_Str == src;
        }

        /// <summary>
        /// 等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">Macアドレスクラス</param>
        /// <returns>判定結果</returns>
        /// <remarks></remarks>
        public
        bool op_Equality(CMacAddress src)
        {
            // Two addresses are equal when their bytes match, whatever their string forms.
            return src != null && m_Bin.SequenceEqual(src.m_Bin);
        }

        /// <summary>
        /// 非等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">Macアドレスのバイナリ</param>
        /// <returns>判定結果</returns>
        /// <remarks></remarks>
        public
        bool op_Inequality(byte[] src)
        {
            return !(src != null && m_Bin.SequenceEqual(src));
        }

        /// <summary>
        /// 非等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">Macアドレスの文字列</param>
        /// <returns>判定結果</returns>
        /// <remarks></remarks>
        public
        bool op_Inequality(string src)
        {
            return m_Str != src;
        }

        /// <summary>
        /// 非等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">Macアドレスクラス</param>
        /// <returns>判定結果</returns>
        /// <remarks></remarks>
        public
        bool op_Inequality(CMacAddress src)
        {
            return !(src != null && m_Bin.SequenceEqual(src.m_Bin));
        }

        /// <summary>
        /// 等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">対象のMacアドレス</param>
        public
        void op_Assign(byte[] src)
        {
            m_Bin = src;
            ConvToStr(src, m_Str);
        }

        /// <summary>
        /// 等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">対象のMacアドレス</param>
        /// <remarks>代入文字列 XX-XX-XX-XX-XX-XX</remarks>
        public
        void op_Assign(string src)
        {
            if (src.Contains(":") == true)
            {
                src = src.Replace(':', '-');
            }
            m_Str = src;
            // Converts into the existing m_Bin in place; copies hold arrays of their own.
            ConvToBin(src, m_Bin);
        }

        /// <summary>
        /// 等価演算子のオーバーロード
        /// </summary>
        /// <param name="src">対象のMacアドレス</param>
        public
        void op_Assign(CMacAddress src)
        {
            m_Str = src.m_Str;
            m_Bin = (byte[])src.m_Bin.Clone();
            if (string.IsNullOrEmpty(m_Str) == true)
            {
                ConvToStr(m_Bin, m_Str);
            }
        }

        /// <summary>
        /// バイナリでMackアドレスを取得
        /// </summary>
        /// <returns></returns>
        public
        byte[] ToBin()
        {
            return m_Bin;
        }

        /// <summary>
        /// 文字列でMackアドレスを取得
        /// </summary>
        /// <returns></returns>
        public string ToHexString()
        {
            // The string form is filled from the bytes on first use when it is still empty.
            if (string.IsNullOrEmpty(m_Str) == true)
            {
                ConvToStr(m_Bin, m_Str);
            }

            if (m_Str.Contains(":") == true)
            {
                m_Str = m_Str.Replace(':', '-');
            }

            return m_Str;
        }

        /// <summary>
        /// 文字列からバイナリへの変換処理
        /// </summary>
        protected
        void ConvToBin(string address, byte[] bin)
        {
            // Nothing is converted while m_Str is null or empty, and bin is then left unchanged.
            if (string.IsNullOrEmpty(m_Str) == false)
            {
                if (address.Contains(":") == true)
                {
                    address = address.Replace(':', '-');
                }
                int i = 0;
                string[] strArr = address.Split(new char[] { '-' });
                foreach (string s in strArr)
                {
                    // Each part is parsed as hex: a non-hex part throws FormatException, and a
                    // value above FF throws OverflowException.
                    bin[i] = Convert.ToByte(s, 16);
                    i++;
                }
            }
        }

        /// <summary>
        /// バイナリから文字列への変換処理
        /// </summary>
        /// <param name="bin">バイナリのMackアドレス</param>
        /// <param name="address">文字列のMackアドレス</param>
        protected
        void ConvToStr(byte[] bin, string address)
        {
            // Always six upper-case two-digit groups; a bin shorter than six bytes throws
            // IndexOutOfRangeException.
            m_Str = string.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}", bin[0], bin[1], bin[2], bin[3], bin[4], bin[5]);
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
    }
}
