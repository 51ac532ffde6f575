// Stand-in for QuaretiaUSBCOM.CommunicationPort, the display maker's USB/serial library, which
// can't be had. It holds only the members the packer calls. A serial port name opens
// System.IO.Ports.SerialPort. The name "Quaretia Display" (FormPack.QuaretiaDisplayID, the module
// on USB) connects over TCP to the display stand-in (stubs/DisplayStandIn) at the host:port given
// by the setting QUARETIA_DISPLAY.
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace QuaretiaUSBCOM
{
    public class CommunicationPort
    {
        const string DisplayName = "Quaretia Display";
        const string DisplaySetting = "QUARETIA_DISPLAY";
        static readonly Regex comName = new Regex(@"^COM[1-9][0-9]?[0-9]?$");
        static readonly Regex comInText = new Regex(@"\((COM[1-9][0-9]?[0-9]?)\)");

        /// <summary>The name of the last port opened.</summary>
        public static string PortName { get; private set; }

        public volatile bool disposing;
        public volatile bool disposed;
        /// <summary>Milliseconds ReadByte waits for a byte; -1 waits for ever.</summary>
        public int ReadTimeout = SerialPort.InfiniteTimeout;

        readonly string name;
        readonly int bps;
        readonly Parity parity;
        SerialPort serial;
        TcpClient tcp;

        /// <summary>Takes a port name or a Port list text such as "Serial Port (COM7)".</summary>
        public CommunicationPort(string port, int bps, Parity parity)
        {
            name = comPortNumber(port);
            this.bps = bps;
            this.parity = parity;
        }

        /// <summary>
        /// Takes a Port list text such as "USB Serial Device (COM7)" to its port name "COM7";
        /// other texts pass through.
        /// </summary>
        public static string comPortNumber(string listText)
        {
            if (listText == null)
                return null;
            MatchCollection m = comInText.Matches(listText);
            return m.Count > 0 ? m[m.Count - 1].Groups[1].Value : listText;
        }

        /// <summary>
        /// This machine's serial ports, sorted. On Windows they are COM names; elsewhere they are
        /// device files, which go by COM1, COM2, ... in this order (see ComNameOf).
        /// </summary>
        internal static string[] SerialDevices()
        {
            string[] ports = SerialPort.GetPortNames();
            Array.Sort(ports, StringComparer.Ordinal);
            return ports;
        }

        internal static string ComNameOf(string[] devices, int i)
        {
            return comName.IsMatch(devices[i]) ? devices[i] : "COM" + (i + 1);
        }

        public bool IsOpen
        {
            get { return (serial != null && serial.IsOpen) || (tcp != null && tcp.Connected); }
        }

        /// <summary>Opens the port; when it can't be opened, IsOpen stays false.</summary>
        public void Open()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
            if (IsOpen)
                return;
            try
            {
                if (name == DisplayName)
                {
                    string address = Environment.GetEnvironmentVariable(DisplaySetting);
                    if (string.IsNullOrEmpty(address))
                        throw new InvalidOperationException(DisplaySetting + " (host:port of the display stand-in) is not set.");
                    int colon = address.LastIndexOf(':');
                    tcp = new TcpClient();
                    tcp.NoDelay = true;
                    tcp.Connect(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
                }
                else
                {
                    string device = name;
                    string[] devices = SerialDevices();
                    for (int i = 0; i < devices.Length; i++)
                        if (ComNameOf(devices, i) == name)
                            device = devices[i];
                    serial = new SerialPort(device, bps, parity);
                    serial.Open();
                }
                PortName = name;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("CommunicationPort: " + name + ": " + e.Message);
                Close();
            }
        }

        public void Close()
        {
            if (serial != null)
                serial.Close();
            if (tcp != null)
                tcp.Close();
            serial = null;
            tcp = null;
        }

        public void Dispose()
        {
            disposing = true;
            Close();
            disposed = true;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (serial != null)
                serial.Write(buffer, offset, count);
            else if (tcp != null)
                tcp.GetStream().Write(buffer, offset, count);
            else
                throw new InvalidOperationException("The port is not open.");
        }

        /// <summary>The next byte; throws TimeoutException when none comes in ReadTimeout ms.</summary>
        public byte ReadByte()
        {
            if (serial != null)
            {
                serial.ReadTimeout = ReadTimeout;
                return (byte)serial.ReadByte();
            }
            if (tcp == null)
                throw new InvalidOperationException("The port is not open.");
            Socket socket = tcp.Client;
            if (!socket.Poll(ReadTimeout < 0 ? -1 : ReadTimeout * 1000, SelectMode.SelectRead))
                throw new TimeoutException();
            byte[] b = new byte[1];
            if (socket.Receive(b, 0, 1, SocketFlags.None) == 0)
                throw new IOException("The display closed the connection.");
            return b[0];
        }

        /// <summary>Drops whatever has arrived and not been read.</summary>
        public void flashReceivBuffer()
        {
            if (serial != null)
                serial.DiscardInBuffer();
            else if (tcp != null)
            {
                byte[] b = new byte[4096];
                while (tcp.Client.Available > 0)
                    tcp.Client.Receive(b, 0, Math.Min(b.Length, tcp.Client.Available), SocketFlags.None);
            }
        }
    }
}
