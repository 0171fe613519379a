// Stand-in for the camera link CFFWBController, a device protocol engine that is not here.
// While discovering it listens on loopback UDP port PORT; the camera is whatever sends it text messages:
//   REGISTER <mac> <camera name>  a camera asks to pair: fills m_CameraRegistInfo and calls OnRecvRegister,
//                                 only while IsWaitRegister() is true
//   DISCONNECT <code>             the camera left: OnDisconnect(code)
//   anything else                 keeps a registered camera's link alive
// ResRegisterAck answers the camera "ACK <m_SaveFolder>"; ResRegisterCancel answers "CANCEL" and ends the
// camera's link, which is then reported with OnDisconnect(DISCONNECT_CANCELED). A registered camera that
// sends nothing within the disconnect timeout is reported with OnDisconnect(DISCONNECT_TIMEOUT).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DRAVONOR.PCAutoSave
{
    public class CFFWBController
    {
        public const int PORT = 51542;
        public const int DISCONNECT_TIMEOUT = 1;
        public const int DISCONNECT_CANCELED = 2;

        private CDSCCallback m_Callback;
        private uint m_DisconnectTimeout;
        private UdpClient m_Socket;
        private IPEndPoint m_Camera;
        private bool m_Canceled;

        public static CFFWBController CreateObject(CDSCCallback callback, string hostName, string logDir,
            uint disconnectTimeout, int sendArpRetry, int sendArpWait)
        {
            CFFWBController controller = new CFFWBController();
            controller.m_Callback = callback;
            controller.m_DisconnectTimeout = disconnectTimeout;
            return controller;
        }

        public void StartDiscover()
        {
            lock (this)
            {
                if (m_Socket == null)
                {
                    m_Socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, PORT));
                    m_Camera = null;
                    m_Canceled = false;
                    Thread listener = new Thread(Listen);
                    listener.IsBackground = true;
                    listener.Start(m_Socket);
                }
            }
        }

        public void StopDiscover()
        {
            UdpClient socket;
            lock (this)
            {
                socket = m_Socket;
                m_Socket = null;
            }
            if (socket != null)
            {
                socket.Close();
            }
        }

        public void ResRegisterAck()
        {
            Answer("ACK " + m_Callback.m_CameraRegistInfo.m_SaveFolder);
        }

        public void ResRegisterCancel()
        {
            Answer("CANCEL");
            m_Canceled = true;
        }

        public void Release()
        {
            StopDiscover();
        }

        private void Answer(string text)
        {
            UdpClient socket = m_Socket;
            IPEndPoint camera = m_Camera;
            if (socket != null && camera != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                socket.Send(data, data.Length, camera);
            }
        }

        private void Disconnect(int code)
        {
            m_Camera = null;
            CDSCCallback.DSCErrEvent onDisconnect = m_Callback.OnDisconnect;
            if (onDisconnect != null)
            {
                onDisconnect(code);
            }
        }

        private void Listen(object state)
        {
            UdpClient socket = (UdpClient)state;
            while (socket == m_Socket)
            {
                // The cancel is reported once the callback that answered it has returned.
                if (m_Canceled)
                {
                    m_Canceled = false;
                    Disconnect(DISCONNECT_CANCELED);
                    continue;
                }
                string[] message;
                IPEndPoint from = null;
                try
                {
                    socket.Client.ReceiveTimeout = (m_Camera == null) ? 0 : (int)m_DisconnectTimeout * 1000;
                    message = Encoding.UTF8.GetString(socket.Receive(ref from)).Trim().Split(new char[] { ' ' }, 3);
                }
                catch (Exception)
                {
                    if (socket == m_Socket && m_Camera != null)
                    {
                        Disconnect(DISCONNECT_TIMEOUT);
                        continue;
                    }
                    return;
                }
                if (message[0] == "REGISTER" && message.Length == 3 && m_Callback.IsWaitRegister())
                {
                    m_Camera = from;
                    m_Callback.m_CameraRegistInfo.m_MacAddress = message[1];
                    m_Callback.m_CameraRegistInfo.m_Name = message[2];
                    m_Callback.OnRecvRegister();
                }
                else if (message[0] == "DISCONNECT")
                {
                    Disconnect((message.Length > 1) ? Convert.ToInt32(message[1]) : 0);
                }
            }
        }
    }
}
