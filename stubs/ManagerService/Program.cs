// Stand-in for the resident import service ManagerService.exe, which is not here.
// It listens for the Manager's messenger on 127.0.0.1:CManagerMessanger.SERVICE_PORT and answers
//   STATUS  with "STATUS 1" (ready), or "STATUS 3" (paused) when started with --paused until START comes
//   START   resume; STOP ends the service
// Each line on its standard input is an import that happened:
//   camera<TAB>MAC<TAB>folder<TAB>target files<TAB>copied files<TAB>result (0 finished, 1 aborted)<TAB>user
// It is appended to <data root>\Table\ImportHistory.dat as a tagIMPORT_RECORD, and the Manager is sent the
// notifications "pick-up begin" and "pick-up complete" (or "file send cancelled"), values: camera, copied,
// target, folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DRAVONOR.PCAutoSave;
using DRAVONOR.PCAutoSave.Communicator;
using DRAVONOR.PCAutoSave.Util;

namespace ManagerService
{
    public static class Program
    {
        static uint s_Status = 1;
        static readonly List<StreamWriter> s_Managers = new List<StreamWriter>();

        static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--paused")
            {
                s_Status = 3;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, CManagerMessanger.SERVICE_PORT);
            listener.Start();
            Thread input = new Thread(ReadImports);
            input.IsBackground = true;
            input.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(Serve);
                thread.IsBackground = true;
                thread.Start(client);
            }
        }

        static void Serve(object state)
        {
            TcpClient client = (TcpClient)state;
            StreamReader reader = new StreamReader(client.GetStream());
            StreamWriter writer = new StreamWriter(client.GetStream());
            writer.AutoFlush = true;
            lock (s_Managers)
            {
                s_Managers.Add(writer);
            }
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Console.WriteLine("manager: " + line);
                    if (line == "STATUS")
                    {
                        lock (s_Managers)
                        {
                            writer.WriteLine("STATUS " + s_Status);
                        }
                    }
                    else if (line == "START")
                    {
                        s_Status = 1;
                    }
                    else if (line == "STOP")
                    {
                        Environment.Exit(0);
                    }
                }
            }
            catch (IOException)
            {
            }
            lock (s_Managers)
            {
                s_Managers.Remove(writer);
            }
        }

        static void ReadImports()
        {
            string root = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            if (!root.Contains(":\\ProgramData"))
            {
                root += "\\Application Data";
            }
            string history = root + "\\DRAVONOR\\PCAutoSave\\Table\\ImportHistory.dat";
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] import = line.Split('\t');
                if (import.Length < 7)
                {
                    Console.WriteLine("import: camera, MAC, folder, target, copied, result, user (tab separated)");
                    continue;
                }
                string values = string.Join("\t", import[0], import[4], import[3], import[2]);
                Notify(0x01000003, values);
                AppendRecord(history, import[0], new CMacAddress(import[1]), import[2], Convert.ToUInt32(import[3]),
                    Convert.ToUInt32(import[4]), Convert.ToUInt32(import[5]), import[6], DateTime.Now);
                Notify(import[5] == "0" ? 0x01000005u : 0x01000009u, values);
            }
        }

        static void Notify(uint code, string values)
        {
            lock (s_Managers)
            {
                foreach (StreamWriter manager in s_Managers)
                {
                    manager.WriteLine("NOTIFY {0:X8} {1}", code, values);
                }
            }
        }

        /// <summary>Appends one import to the history file as a tagIMPORT_RECORD.</summary>
        public static unsafe void AppendRecord(string file, string camera, CMacAddress mac, string folder,
            uint target, uint copied, uint result, string user, DateTime stop)
        {
            tagIMPORT_RECORD record = new tagIMPORT_RECORD();
            record.wVersion = 1;
            Copy(camera, record.szCameraName, 64);
            Copy(folder, record.szCopyPath, 260);
            Copy(user, record.szUsername, 257);
            record.dwTotalFiles = target;
            record.dwTargetFiles = target;
            record.dwCopiedFiles = copied;
            record.dwResultStatus = result;
            for (int i = 0; i < 6; i++)
            {
                record.abMacAddress[i] = mac.ToBin()[i];
            }
            record.StartTime = LocalTime(stop);
            record.StopTime = LocalTime(stop);
            byte[] data = new byte[sizeof(tagIMPORT_RECORD)];
            fixed (byte* p = data)
            {
                *(tagIMPORT_RECORD*)p = record;
            }
            using (FileStream stream = new FileStream(file, FileMode.Append))
            {
                stream.Write(data, 0, data.Length);
            }
        }

        static unsafe void Copy(string text, char* buffer, int size)
        {
            for (int i = 0; i < text.Length && i < size - 1; i++)
            {
                buffer[i] = text[i];
            }
        }

        static tagSYSTEMTIME LocalTime(DateTime time)
        {
            tagSYSTEMTIME local = new tagSYSTEMTIME();
            local.wYear = (ushort)time.Year;
            local.wMonth = (ushort)time.Month;
            local.wDay = (ushort)time.Day;
            local.wHour = (ushort)time.Hour;
            local.wMinute = (ushort)time.Minute;
            local.wSecond = (ushort)time.Second;
            return local;
        }
    }
}
