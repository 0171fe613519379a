/*
 * Plain data carriers for a camera link: a camera's name, MAC address and save folder, plus
 * delegate fields that the owner assigns so the link can report a registration request, an error
 * or a disconnect and can ask whether a registration is currently awaited.
 */
namespace DRAVONOR.PCAutoSave
{
    /// <summary>
    /// カメラ登録情報
    /// </summary>
    public class CCameraRegistInfo
    {
        /// <summary>カメラ名</summary>
        public string m_Name = "";

        /// <summary>Macアドレス</summary>
        public string m_MacAddress = "";

        /// <summary>保存先(登録応答で返す)</summary>
        public string m_SaveFolder = "";
    }

    /// <summary>
    /// カメラ通信コントローラからのコールバック
    /// </summary>
    public class CDSCCallback
    {
        public delegate void DSCEvent();
        /// <summary>
        /// One error-code signature serves both OnRecvError and OnDisconnect, so the int is the
        /// only thing telling the reason apart.
        /// </summary>
        public delegate void DSCErrEvent(int code);
        /// <summary>
        /// Unlike the two notification delegates, this one returns a value, letting the event
        /// source ask its owner a question before it acts.
        /// </summary>
        public delegate bool DSCEventBool();

        /// <summary>登録を要求したカメラの情報</summary>
        public CCameraRegistInfo m_CameraRegistInfo;

        /// <summary>カメラから登録要求を受信した</summary>
        public DSCEvent OnRecvRegister;

        /// <summary>エラーを受信した</summary>
        public DSCErrEvent OnRecvError;

        /// <summary>カメラが切断された</summary>
        public DSCErrEvent OnDisconnect;

        /// <summary>登録要求を待っているか</summary>
        public DSCEventBool IsWaitRegister;
    }
}
