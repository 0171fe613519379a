using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;

using DRAVONOR.Properties;

namespace HistoryListControl
{
    /// <summary>
    /// 自動入力記録表示ユーザーコントロール
    /// Auto Save Record Display User Control
    /// </summary>
    public partial class AutoSaveRecord : UserControl
    {
        #region メンバー変数 Member variable
        /// <summary>
        /// This becomes DateTime.MinValue, but the constructor always overwrites it.
        /// </summary>
        private DateTime m_EndTime          = new DateTime();
        private ulong    m_TargetNum        = 0;
        private ulong    m_SavedNum         = 0;
        private string   m_CameraName       = string.Empty;
        private ulong    m_ImageNumInCamera = 0;
        private string   m_SaveFolder       = string.Empty;
        private int      m_ImportResult     = 0;
        private string   m_UserName         = string.Empty;
        /// <summary>
        /// These strings are shared by every record. They must be set before any record is
        /// constructed, because the result text is composed in the constructor. A string set later
        /// does not reach records that already exist.
        /// </summary>
        private static string m_ResultString_OK = null;
        private static string m_ResultString_Abort = null;
        private static string m_ResultString_Processing = null;
        #endregion メンバー変数 Member variable

        #region プロパティ Property
        /// <summary>
        /// 入力終了日時 Input end date and time
        /// </summary>
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }
        /// <summary>
        /// 入力対象画像数 Number of input target images
        /// </summary>
        public ulong TargetNum
        {
            get { return m_TargetNum; }
            set { m_TargetNum = value; }
        }
        /// <summary>
        /// 入力済み画像数 Number of input images
        /// </summary>
        public ulong SavedNum
        {
            get { return m_SavedNum; }
            set { m_SavedNum = value; }
        }
        /// <summary>
        /// カメラ名称 Camera name
        /// </summary>
        public string CameraName
        {
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }
        /// <summary>
        /// カメラ内の画像数 Number of images in camera
        /// </summary>
        public ulong ImageNumInCamera
        {
            get { return m_ImageNumInCamera; }
            set { m_ImageNumInCamera = value; }
        }
        /// <summary>
        /// 保存先のフォルダ名 Save destination folder name
        /// </summary>
        public string SaveFolder
        {
            get { return m_SaveFolder; }
            set { m_SaveFolder = value; }
        }
        /// <summary>
        /// 入力結果(終了=0、中断=1、入力中=2) Input result (End = 0, Interrupt = 1, Entering = 2)
        /// </summary>
        public int ImportResult
        {
            get { return m_ImportResult; }
            // Changing this after construction does not refresh the result shown. The text was
            // already composed in the constructor.
            set { m_ImportResult = value; }
        }
        /// <summary>
        /// ユーザー名 User Name
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            // The folder is opened only when this equals Environment.UserName at click time.
            set { m_UserName = value; }
        }

        /// <summary>
        /// The setter is write-only and static. Assigning it changes the result wording for every
        /// record built afterwards.
        /// </summary>
        public static string ResultString_OK
        {
            set { m_ResultString_OK = value; }
        }

        public static string ResultString_Abort
        {
            set { m_ResultString_Abort = value; }
        }

        public static string ResultString_Processing
        {
            set { m_ResultString_Processing = value; }
        }
        #endregion プロパティ Property


        #region コンストラクタ Constructor
        /// <summary>
        /// コンストラクト
        /// </summary>
        /// <param name="endTime">入力終了日時　Input end date and time</param>
        /// <param name="targetNum">入力対象画像数　Number of input target images</param>
        /// <param name="savedNum">入力済み画像数　Number of input images</param>
        /// <param name="cameraName">カメラ名称　Camera name</param>
        /// <param name="imageNumInCamera">カメラ内の画像数　Number of images in camera</param>
        /// <param name="saveFolder">保存先フォルダー　Save destination folder</param>
        /// <param name="importResult">入力結果　Import result</param>
        /// <param name="userName">ユーザー名　User Name</param>
        public AutoSaveRecord(DateTime endTime, ulong targetNum, ulong savedNum, string cameraName,
                              ulong imageNumInCamera, string saveFolder, int importResult, string userName)
        {
            // InitializeComponent must run first because it creates txtSaveStatus, which
            // BuildStatusText writes to. Swapping these calls throws a NullReferenceException.
            InitializeComponent();
            m_EndTime = endTime;
            m_TargetNum = targetNum;
            m_SavedNum = savedNum;
            m_CameraName = cameraName;
            m_ImageNumInCamera = imageNumInCamera;
            m_SaveFolder = saveFolder;
            m_ImportResult = importResult;
            m_UserName = userName;
            // This is the only place the text is built. Setting a property later does not change
            // what the control shows.
            BuildStatusText();
        }
        #endregion コンストラクタ Constructor

        #region Eventハンドラ Event handler

        #region フォーカスイベント
        /// <summary>
        /// 入力終了データ記録エリアがフォーカスされた場合
        /// Input end data when the record area has focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEnterFocus(object sender, System.EventArgs e)
        {
            // Highlighting the box stands in for a selection marker, since the box is read-only
            // and its text is not selected.
            txtSaveStatus.BackColor = SystemColors.Highlight;
        }

        /// <summary>
        /// 入力終了データ記録エリアからフォーカスが外れた場合
        /// When the focus is lost from the input end data recording area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLeaveFocus(object sender, System.EventArgs e)
        {
            // White matches the BackColor set in the designer, so leaving focus restores the
            // initial look.
            txtSaveStatus.BackColor = Color.White;
        }
        #endregion フォーカスイベント
        #endregion Eventハンドラ Event handler

        #region プライベートメソッド Private method

        /// <summary>
        /// 状態表示文字列を作成します
        /// Creates a status display string
        /// </summary>
        private void BuildStatusText()
        {
            // Every branch reads the same Resources.FmtAutoSaveRecord, so the wording comes from
            // that resource, not from the branch taken. The branch only decides which identical
            // method runs.
            switch (Thread.CurrentThread.CurrentUICulture.LCID)
            {
                case 1033: // English (United States)
                    txtSaveStatus.Text = BuildStatusString_EN();
                    break;
                case 1036: // French (France)
                    txtSaveStatus.Text = BuildStatusString_FR();
                    break;
                case 1040: // Italian
                    txtSaveStatus.Text = BuildStatusString_IT();
                    break;
                case 1031: // German (Germany)
                    txtSaveStatus.Text = BuildStatusString_DE();
                    break;
                case 1049: // Russian
                    txtSaveStatus.Text = BuildStatusString_RU();
                    break;
                // Only this LCID is matched for Spanish. Other Spanish locales take the default
                // branch.
                case 3082: // Spanish (International Sort)
                    txtSaveStatus.Text = BuildStatusString_ES();
                    break;
                case 1041: // Japanese (JIS)
                    txtSaveStatus.Text = BuildStatusString_JP();
                    break;
                case 2052: // Chinese
                    txtSaveStatus.Text = BuildStatusString_CH();
                    break;
                case 1042: // Korean
                    txtSaveStatus.Text = BuildStatusString_KO();
                    break;
                case 1046: // Portuguese (Brazil)
                    txtSaveStatus.Text = BuildStatusString_PO();
                    break;
                default:
                    // Cultures not listed, including regional variants such as English (United
                    // Kingdom), fall back to the English builder.
                    txtSaveStatus.Text = BuildStatusString_EN();
                    break;
            }

            // 文字列の幅が、引数の幅を超えた場合、改行して表示出来るようにする
            // Allow text to be displayed on a new line if its width exceeds the specified width
            if (txtSaveStatus.PreferredSize.Width > txtSaveStatus.Width)
            {
                txtSaveStatus.ScrollBars = ScrollBars.Vertical;
            }
            else
            {
                txtSaveStatus.ScrollBars = ScrollBars.None;
            }
        }

        /// <summary>
        /// 最終の結果値を作成します
        /// Creates a final result
        /// </summary>
        /// <param name="impResult">result</param>
        private static string BuildResultText(int impResult)
        {
            // Codes follow the ImportResult convention: 0 finished, 1 aborted, 2 still importing.
            switch (impResult)
            {
                case 0:
                    // If ResultString_OK was never assigned this returns null, and string.Format
                    // prints null as an empty field.
                    return  m_ResultString_OK;
                case 1:
                    return m_ResultString_Abort;
                case 2:
                    return m_ResultString_Processing;
                default:
                    // Any code other than 0 to 2 shows an empty result rather than the number.
                    return "";
            }
        }

        /// <summary>
        /// フォルダーを開く
        /// Open folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRecordClick(object sender, EventArgs e)
        {
            string folder = "";

            // ユーザー名が異なる場合は何もしない
            // Do nothing if the user name is different
            if (m_UserName != Environment.UserName)
            {
                MessageBox.Show(Resources.MsgCannotOpenOtherUsersFolder,
                        Resources.TitleBarString, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }
            else
            {
                // マイピクチャーフォルダの取得
                // Get My Pictures Folder
                folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }

            // フォルダがあれば、エクスプローラにフォルダを開かせる
            // If there is a folder, let Explorer open it
            if (Directory.Exists(this.m_SaveFolder))
            {
                // The path is quoted so a folder with spaces stays one argument. "/e," asks
                // Explorer to open the folder with its folder tree shown. For C:\Photos\Trip the
                // argument becomes /e, "C:\Photos\Trip".
                folder = string.Format("/e, \"{0}\"", this.m_SaveFolder);
            }

            // エクスプローラを開く
            // Open Windows Explorer
            using (Process.Start("EXPLORER.EXE", folder)) { }
        }
        #region 各国語用文言作成処理 Wording processing for each language
        #region 日本語 Japanese
        /// <summary>
        /// 日本語用の文字列を作成
        /// String for Japanese
        /// </summary>
        private string BuildStatusString_JP()
        {
            // The format must use indexes 0 to 10 only. {0} year, {1} month, {2} day, {3} hour,
            // {4} minute, {5} target count, {6} saved count, {7} camera, {8} images in camera, {9}
            // folder, {10} result. Any higher index makes string.Format throw a FormatException,
            // which escapes the constructor. Numbers come out unpadded unless the format asks for
            // padding. For 9:05, "{3}:{4}" shows "9:5", while "{3}:{4:00}" shows "9:05".
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion 日本語 Japanese

        #region 英語 English
        /// <summary>
        /// 英語用の文字列を作成
        /// String for English
        /// </summary>
        private string BuildStatusString_EN()
        {
            // All BuildStatusString_ methods pass the same arguments in the same order. A change
            // to the argument list must be made in all of them, or some cultures will show
            // different fields.
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion 英語 English

        #region フランス語 French
        /// <summary>
        /// フランス語用の文字列を作成
        /// Create a String for French
        /// </summary>
        private string BuildStatusString_FR()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion フランス語 French

        #region ドイツ語 German
        /// <summary>
        /// ドイツ語用の文字列を作成
        /// Create a string for German
        /// </summary>
        private string BuildStatusString_DE()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion ドイツ語 German

        #region スペイン語 Spanish
        /// <summary>
        /// スペイン語用の文字列を作成
        /// Create a string for Spanish
        /// </summary>
        private string BuildStatusString_ES()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion スペイン語 Spanish

        #region イタリア語 Italianese
        /// <summary>
        /// イタリア語用の文字列を作成
        /// Create a String for Italian
        /// </summary>
        private string BuildStatusString_IT()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion イタリア語 Italianese

        #region 中国語 Chinese
        /// <summary>
        /// 中国語用の文字列を作成
        /// Create a String for Chinese
        /// </summary>
        private string BuildStatusString_CH()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion

        #region 韓国語 Korean
        /// <summary>
        /// 韓国語用の文字列を作成
        /// Create a string for Korean
        /// </summary>
        private string BuildStatusString_KO()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion 韓国語 Korean

        #region ポルトガル語 Portuguese
        /// <summary>
        /// ポルトガル語用の文字列を作成
        /// Create a string for Portuguese
        /// </summary>
        private string BuildStatusString_PO()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion ポルトガル語 Portuguese

        #endregion 各国語用文言作成処理 Wording processing for each language

        #region ロシア語 Russian
        /// <summary>
        /// ロシア語用の文字列を作成
        /// Create a string for Russian
        /// </summary>
        private string BuildStatusString_RU()
        {
            // フォーマットを合成した文字列を返す
            // Returns a string that combines the formats
            return string.Format(Resources.FmtAutoSaveRecord,
                    m_EndTime.Year,
                    m_EndTime.Month,
                    m_EndTime.Day,
                    m_EndTime.Hour,
                    m_EndTime.Minute,
                    m_TargetNum,
                    m_SavedNum,
                    m_CameraName,
                    m_ImageNumInCamera,
                    m_SaveFolder,
                    BuildResultText(m_ImportResult)
                    );
        }
        #endregion ロシア語 Russian
        #endregion プライベートメソッド Private method
    }
}
