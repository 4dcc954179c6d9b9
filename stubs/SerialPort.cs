// Stand-in for the serial line and the device being upgraded, compiled in only off Windows (it
// takes the place of System.dll's SerialPort, warning CS0436): Mono's SerialPort never raises
// DataReceived and cannot open a pseudo-terminal, and the device is not on these machines. It
// holds only the members FrmMain and SerialportComm call. The device has one port, COM3, and
// answers each command after a short pause, as hardware does. With DEVICE_KEY=1 in the
// environment when the port opens, it holds its upgrade key and asks for an upload every 2 s
// until the tool answers OK.
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace System.IO.Ports
{
    internal class SerialPort : IDisposable
    {
        private const string DevicePortName = "COM3";

        private readonly List<byte> input = new List<byte>();
        private Device device;

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName { get; set; } = "COM1";
        public int BaudRate { get; set; } = 9600;
        public int DataBits { get; set; } = 8;
        public StopBits StopBits { get; set; } = StopBits.One;
        public Parity Parity { get; set; } = Parity.None;
        public int ReadTimeout { get; set; } = -1;
        public string NewLine { get; set; } = "\n";
        public bool RtsEnable { get; set; }

        public bool IsOpen
        {
            get { return device != null; }
        }

        public static string[] GetPortNames()
        {
            return new string[] { DevicePortName };
        }

        public void Open()
        {
            if (IsOpen)
            {
                throw new InvalidOperationException("The port is already open.");
            }
            if (PortName != DevicePortName)
            {
                throw new IOException("The port '" + PortName + "' does not exist.");
            }
            device = new Device(this, Environment.GetEnvironmentVariable("DEVICE_KEY") == "1");
        }

        public void Close()
        {
            Device d = device;
            device = null;
            if (d != null)
            {
                d.Stop();
            }
            lock (input)
            {
                input.Clear();
            }
        }

        public void Dispose()
        {
            Close();
        }

        public int BytesToRead
        {
            get { lock (input) return input.Count; }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (input)
            {
                int n = Math.Min(count, input.Count);
                input.CopyTo(0, buffer, offset, n);
                input.RemoveRange(0, n);
                return n;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            Device d = device;
            if (d == null)
            {
                throw new InvalidOperationException("The port is closed.");
            }
            d.Receive(buffer, offset, count);
        }

        public void Write(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            Write(bytes, 0, bytes.Length);
        }

        public void WriteLine(string text)
        {
            Write(text + NewLine);
        }

        // What the device sends goes into the input buffer, and DataReceived is raised on a pool
        // thread.
        private void Deliver(string text)
        {
            lock (input)
            {
                input.AddRange(Encoding.ASCII.GetBytes(text));
            }
            ThreadPool.QueueUserWorkItem(delegate
            {
                SerialDataReceivedEventHandler handler = DataReceived;
                if (IsOpen && handler != null)
                {
                    handler(this, null);
                }
            });
        }

        private class Device
        {
            private const int Pause = 200;
            private const int FormatTime = 1000;
            private const int QuietTime = 1000;

            private readonly SerialPort port;
            private readonly StringBuilder text = new StringBuilder();
            private readonly Timer keyTimer;
            private readonly Timer quietTimer;
            private bool keyHeld;
            private bool stopped;
            private List<byte> image;
            private string version = "Program V1.0.0";

            public Device(SerialPort port, bool keyHeld)
            {
                this.port = port;
                this.keyHeld = keyHeld;
                quietTimer = new Timer(delegate { EndImage(); });
                keyTimer = new Timer(delegate { AskForUpload(); }, null, keyHeld ? 2000 : Timeout.Infinite, 2000);
            }

            public void Stop()
            {
                lock (this)
                {
                    stopped = true;
                    keyTimer.Dispose();
                    quietTimer.Dispose();
                }
            }

            public void Receive(byte[] buffer, int offset, int count)
            {
                lock (this)
                {
                    if (image != null)
                    {
                        for (int i = offset; i < offset + count; i++)
                        {
                            image.Add(buffer[i]);
                        }
                        quietTimer.Change(QuietTime, Timeout.Infinite);
                        return;
                    }
                    text.Append(Encoding.ASCII.GetString(buffer, offset, count));
                    string s;
                    int end;
                    while ((end = CommandEnd(s = text.ToString())) > 0)
                    {
                        text.Remove(0, end);
                        Command(s.Substring(0, end));
                    }
                }
            }

            // A connect frame ("$110", a three-digit body length, the body) ends where its length
            // says; any other command ends in CRLF. Returns 0 while the command is incomplete.
            private static int CommandEnd(string s)
            {
                int len;
                if (s.StartsWith("$110"))
                {
                    return s.Length >= 7 && int.TryParse(s.Substring(4, 3), out len) && s.Length >= 7 + len ? 7 + len : 0;
                }
                int crlf = s.IndexOf("\r\n");
                return crlf < 0 ? 0 : crlf + 2;
            }

            private void Command(string cmd)
            {
                if (cmd.StartsWith("$110"))
                {
                    string body = cmd.Substring(7);
                    Answer("$$001" + body.Length.ToString("000") + body, Pause, false);
                    return;
                }
                cmd = cmd.TrimEnd('\r', '\n');
                if (cmd == "$$SYSTEM INFO?")
                {
                    Answer(SystemInfo(), Pause, false);
                }
                else if (cmd == "MCU Update Program!" || (cmd == "OK" && keyHeld))
                {
                    keyHeld = false;
                    Answer("MCU Update Ready!\r\n", Pause, true);
                }
                else if (cmd == "E2FROMAT=ALL")
                {
                    Answer("System Ready!\r\n", FormatTime, false);
                }
                else if (cmd.StartsWith("E2UPDATE=0,"))
                {
                    Answer("System Ready!\r\n", Pause, true);
                }
            }

            private string SystemInfo()
            {
                return "System Info:\r\nModel: Panel\r\n" + version + "\r\n----\r\nLANG: 01 (def)\r\n";
            }

            // Sends text after the pause; with startImage the bytes that follow are the image.
            private void Answer(string reply, int pause, bool startImage)
            {
                Task.Delay(pause).ContinueWith(delegate
                {
                    lock (this)
                    {
                        if (stopped)
                        {
                            return;
                        }
                        if (startImage)
                        {
                            image = new List<byte>();
                        }
                        port.Deliver(reply);
                    }
                });
            }

            private void AskForUpload()
            {
                lock (this)
                {
                    if (!stopped && keyHeld && image == null)
                    {
                        port.Deliver("MCU update apply for Local!\r\n");
                    }
                }
            }

            // A second without bytes ends the image. The device drops the tool's closing CRLF,
            // restarts, and reports the bytes received and their 16-bit sum as its version.
            private void EndImage()
            {
                lock (this)
                {
                    if (stopped || image == null)
                    {
                        return;
                    }
                    int n = image.Count;
                    if (n >= 2 && image[n - 2] == '\r' && image[n - 1] == '\n')
                    {
                        n -= 2;
                    }
                    int sum = 0;
                    for (int i = 0; i < n; i++)
                    {
                        sum += image[i];
                    }
                    image = null;
                    version = "Program " + n + " bytes, sum " + (sum & 0xFFFF).ToString("X4");
                    port.Deliver(SystemInfo());
                }
            }
        }
    }
}
