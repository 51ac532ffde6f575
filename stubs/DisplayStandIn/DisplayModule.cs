// Stand-in for the display module (a device), reached by stubs/QuaretiaUSBCOM/CommunicationPort
// over TCP for the port "Quaretia Display". It listens on 127.0.0.1, takes several connections at
// once, appends every byte it receives to a log file, and answers the display-status query
// 1Fh 28h 65h 40h n with 02h, the payload length, n and the ASCII payload:
// n = 01h boot version (4), 02h firmware version (4), 30h product type (15),
// 40h / 41h X / Y pixel count (3 digits). Other bytes get no answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DisplayStandIn
{
    public class DisplayModule : IDisposable
    {
        const string BootVersion = "1.00";

        readonly TcpListener listener;
        readonly string logPath;
        readonly Dictionary<byte, string> status = new Dictionary<byte, string>();
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly object logLock = new object();
        volatile bool stopped;

        /// <summary>The port it listens on (the one chosen by the system when 0 was asked for).</summary>
        public int Port { get; private set; }

        /// <summary>
        /// Starts listening on 127.0.0.1:port (0 takes a free port, see Port). The model name
        /// gives the product type and the pixel counts, e.g. GT800X480A-C903P gives 800 x 480.
        /// </summary>
        public static DisplayModule Start(int port, string logPath, string model, string firmware)
        {
            return new DisplayModule(port, logPath, model, firmware);
        }

        DisplayModule(int port, string logPath, string model, string firmware)
        {
            Match size = Regex.Match(model, @"(\d+)X(\d+)", RegexOptions.IgnoreCase);
            if (!size.Success)
                throw new ArgumentException("The model name holds no resolution such as 800X480: " + model);
            status[0x01] = Field(BootVersion, 4);
            status[0x02] = Field(firmware, 4);
            status[0x30] = Field(model, 15);
            status[0x40] = int.Parse(size.Groups[1].Value).ToString("D3");
            status[0x41] = int.Parse(size.Groups[2].Value).ToString("D3");
            this.logPath = logPath;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        static string Field(string text, int width)
        {
            return text.PadRight(width).Substring(0, width);
        }

        void Accept()
        {
            while (!stopped)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            byte[] buffer = new byte[65536];
            byte[] last = new byte[5];
            try
            {
                NetworkStream stream = client.GetStream();
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (logLock)
                        using (FileStream log = new FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                            log.Write(buffer, 0, count);
                    for (int i = 0; i < count; i++)
                    {
                        Array.Copy(last, 1, last, 0, 4);
                        last[4] = buffer[i];
                        string payload;
                        if (last[0] == 0x1f && last[1] == 0x28 && last[2] == 0x65 && last[3] == 0x40 && status.TryGetValue(last[4], out payload))
                        {
                            byte[] reply = new byte[3 + payload.Length];
                            reply[0] = 0x02;
                            reply[1] = (byte)payload.Length;
                            reply[2] = last[4];
                            Encoding.ASCII.GetBytes(payload, 0, payload.Length, reply, 3);
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                client.Close();
                lock (clients)
                    clients.Remove(client);
            }
        }

        /// <summary>Stops listening and closes every connection.</summary>
        public void Stop()
        {
            stopped = true;
            listener.Stop();
            lock (clients)
                foreach (TcpClient client in clients.ToArray())
                    client.Close();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
