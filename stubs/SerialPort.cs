// STAND-IN, not the real port: a plain replacement for System.IO.Ports.SerialPort and for the
// USB-to-serial SMBus adapter with its battery, compiled into MiviRo only off Windows, where
// Mono's SerialPort cannot serve Form1 (it raises no DataReceived on Linux).
// COM1 and COM2 have nothing attached: they open and take writes, and never answer.
// COM3 is the adapter. It is listed and opens only while the file named by the environment
// variable SMBUS_ADAPTER exists; while that file is gone, Open and Write on COM3 throw an
// IOException, as an unplugged adapter does. The file holds the battery's registers, one a
// line: the register in hex, a space, the value (decimal; text for 0x20 to 0x22); '#' starts
// a comment. A file with no registers is an adapter with no battery.
// Each 30-byte request (0xAA, command, register, ..., low byte of the sum of [0..28]) gets one
// 30-byte answer on another thread, through DataReceived: command 0x87 gets status 0x0F;
// command 0x01 gets 0x0F with the register's value, 0x03 for no battery, or 0x01 for a
// register that the battery does not answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace BATT1._39
{
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialPort
    {
        private const string AdapterPort = "COM3";
        private const int FrameLength = 30;

        private readonly object bufferLock = new object();
        private readonly List<byte> inBuffer = new List<byte>();
        private readonly List<byte> outBuffer = new List<byte>();

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public bool DtrEnable { get; set; }
        public bool RtsEnable { get; set; }
        public int ReadBufferSize { get; set; }
        public int WriteBufferSize { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public bool IsOpen { get; private set; }

        public event SerialDataReceivedEventHandler DataReceived;

        public SerialPort(string portName, int baudRate)
        {
            PortName = portName;
            BaudRate = baudRate;
        }

        public int BytesToRead
        {
            get { lock (bufferLock) return inBuffer.Count; }
        }

        private static string AdapterFile
        {
            get { return Environment.GetEnvironmentVariable("SMBUS_ADAPTER"); }
        }

        private static bool AdapterPlugged
        {
            get { return !string.IsNullOrEmpty(AdapterFile) && File.Exists(AdapterFile); }
        }

        public static string[] GetPortNames()
        {
            if (AdapterPlugged) return new string[] { "COM1", "COM2", AdapterPort };
            return new string[] { "COM1", "COM2" };
        }

        public void Open()
        {
            if (IsOpen) throw new InvalidOperationException("The port is already open.");
            if (PortName == AdapterPort && !AdapterPlugged)
                throw new IOException("The port '" + PortName + "' does not exist.");
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
            DiscardInBuffer();
            DiscardOutBuffer();
        }

        public void DiscardInBuffer()
        {
            lock (bufferLock) inBuffer.Clear();
        }

        public void DiscardOutBuffer()
        {
            lock (bufferLock) outBuffer.Clear();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (bufferLock)
            {
                int n = Math.Min(count, inBuffer.Count);
                inBuffer.CopyTo(0, buffer, offset, n);
                inBuffer.RemoveRange(0, n);
                return n;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            if (PortName != AdapterPort) return;
            if (!AdapterPlugged) throw new IOException("The device is not connected.");
            lock (bufferLock)
            {
                for (int i = 0; i < count; i++) outBuffer.Add(buffer[offset + i]);
                while (outBuffer.Count >= FrameLength)
                {
                    byte[] request = outBuffer.GetRange(0, FrameLength).ToArray();
                    outBuffer.RemoveRange(0, FrameLength);
                    byte[] answer = Answer(request);
                    if (answer != null)
                        ThreadPool.QueueUserWorkItem(delegate { Receive(answer); });
                }
            }
        }

        private void Receive(byte[] answer)
        {
            lock (bufferLock)
            {
                if (!IsOpen) return;
                inBuffer.AddRange(answer);
            }
            SerialDataReceivedEventHandler handler = DataReceived;
            if (handler != null) handler(this, new SerialDataReceivedEventArgs());
        }

        private static byte CheckSum(byte[] frame)
        {
            int sum = 0;
            for (int i = 0; i < FrameLength - 1; i++) sum += frame[i];
            return (byte)(sum % 256);
        }

        /// <summary>
        /// The adapter's answer to one request frame, or null when it gives none.
        /// </summary>
        private static byte[] Answer(byte[] request)
        {
            if (request[0] != 0xAA || CheckSum(request) != request[FrameLength - 1]) return null;
            byte[] answer = new byte[FrameLength];
            answer[0] = 0xAA;
            answer[1] = request[1];
            answer[2] = request[2];
            if (request[1] == 0x87)
            {
                answer[3] = 0x0F;
            }
            else if (request[1] == 0x01)
            {
                Dictionary<int, string> registers = ReadBattery();
                if (registers == null) return null;
                string value;
                if (registers.Count == 0) answer[3] = 0x03;
                else if (!registers.TryGetValue(request[2], out value)) answer[3] = 0x01;
                else
                {
                    answer[3] = 0x0F;
                    if (request[2] >= 0x20 && request[2] <= 0x22)
                    {
                        answer[4] = (byte)Math.Min(value.Length, 255);
                        for (int i = 0; i < value.Length && 5 + i < FrameLength - 1; i++)
                            answer[5 + i] = (byte)value[i];
                    }
                    else
                    {
                        int word = int.Parse(value) & 0xFFFF;
                        answer[4] = (byte)(word & 0xFF);
                        answer[5] = (byte)(word >> 8);
                    }
                }
            }
            else return null;
            answer[FrameLength - 1] = CheckSum(answer);
            return answer;
        }

        /// <summary>
        /// The battery file's registers, read anew; null when it cannot be read.
        /// </summary>
        private static Dictionary<int, string> ReadBattery()
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(AdapterFile);
            }
            catch (Exception)
            {
                return null;
            }
            Dictionary<int, string> registers = new Dictionary<int, string>();
            foreach (string raw in lines)
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                line = line.Trim();
                if (line == "") continue;
                int space = line.IndexOf(' ');
                string register = space < 0 ? line : line.Substring(0, space);
                registers[Convert.ToInt32(register, 16)] = space < 0 ? "" : line.Substring(space + 1).Trim();
            }
            return registers;
        }
    }
}
