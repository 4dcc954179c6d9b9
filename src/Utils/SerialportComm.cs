/*
 * Finds which serial port a device is attached to by opening a port, sending
 * Constants.getConnectionCmd and waiting for a reply. Replies arrive on the SerialPort event
 * thread in comm_DataReceived, which appends to receiverStr and calls checkReceiver. When
 * Util.cutVal returns non-null, checkReceiver records the port in devicePort, sets isGetRes and
 * closes the port, while setDevicePortByResponse polls isGetRes on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;

namespace FenneLia.Utils
{
    public class SerialportComm
    {
        private SerialPort comm = new SerialPort();

        private List<byte> buffer = new List<byte>(4096);
        private byte[] binary_data_1 = new byte[9];

        private long received_count = 0;
        private long send_count = 0;
        private string receiverStr = "";
        /// <summary>
        /// Set just before Close so that a DataReceived event still in progress returns at once;
        /// open resets it.
        /// </summary>
        private bool isClosing = false;

        private string checkStr = "";
        private string portName;

        public string devicePort;
        public string version;
        public string product;
        public int working;

        bool isGetRes = false;

        public SerialportComm()
        {
            comm.NewLine = "\r\n";
            comm.RtsEnable = true;
            comm.DataReceived += new SerialDataReceivedEventHandler(comm_DataReceived);
        }

        /// <summary>
        /// Reads only the bytes available at that moment, so one reply may come in over several
        /// calls; each chunk is decoded with the default code page, trimmed and stripped of
        /// "AT+CPIN?" before it is appended.
        /// </summary>
        private void comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (isClosing) return;
            try
            {
                int n = comm.BytesToRead;
                byte[] buf = new byte[n];

                received_count += n;
                comm.Read(buf, 0, n);

                receiverStr += Encoding.Default.GetString(buf).Trim().Replace("AT+CPIN?", "");

                checkReceiver();
            }
            finally
            {
            }
        }

        private void checkReceiver(){
            // Drops everything before the first "$$001" so the text given to Util.cutVal starts at
            // the reply prefix; when the prefix is absent the buffer stays whole.
            if (receiverStr.IndexOf("$$001") >= 0)
            {
                receiverStr = receiverStr.Substring(receiverStr.IndexOf("$$001"));
            }
            if(Util.cutVal(receiverStr) != null){
                devicePort = portName;
                isGetRes = true;
            }
            if (isGetRes)
            {
                close();
                return;
            }
        }

        /// <summary>
        /// A null or empty name scans every port from GetPortNames, last to first, and skips any
        /// port that fails to open. The loop does not stop at a match, so devicePort ends as the
        /// lowest-indexed port that answered, or "" if none did.
        /// </summary>
        public void checkPort(string pName)
        {
            this.devicePort = "";
            if (pName != null && !pName.Equals(""))
            {
                portName = pName;
                if (open() == 1)
                {
                    setDevicePortByResponse();
                }
            }
            else
            {
                string[] ports = SerialPort.GetPortNames();
                try
                {
                    for (int i = ports.Length; i > 0; i--)
                    {
                        portName = ports[i - 1];
                        if (open() == 1)
                        {
                            setDevicePortByResponse();
                        }
                    }
                }
                catch
                {
                }
                finally{
                }
            }
        }

        private void setDevicePortByResponse()
        {
            checkStr = Constants.getConnectionCmd();
            isGetRes = false;
            this.send(checkStr, false, false);
            if (isGetRes)
            {
                close();
                return;
            }
            // Ten checks 500 ms apart give the device about five seconds to reply before the port
            // is closed without an answer.
            for (int i = 0; i < 10; i++)
            {
                if (isGetRes)
                {
                    close();
                    return;
                }
                System.Threading.Thread.Sleep(500);
            }
            close();
        }

        /// <summary>
        /// Returns 0 when portName is empty, 1 when the port opens at 9600 baud with a 50 ms read
        /// timeout, and 2 when Open throws.
        /// </summary>
        public int open()
        {
            if (portName == "")
            {
                return 0;
            }
            comm.PortName = portName;
            comm.BaudRate = 9600;
            comm.ReadTimeout = 50;
            try
            {
                comm.Open();
                this.isClosing = false;
                receiverStr = "";
                return 1;
            }
            catch
            {
                // The replacement port gets the constructor's settings and handler, so a later
                // port that opens is still heard.
                comm = new SerialPort();
                comm.NewLine = "\r\n";
                comm.RtsEnable = true;
                comm.DataReceived += new SerialDataReceivedEventHandler(comm_DataReceived);
                return 2;
            }
        }

        public void close()
        { 
            if (comm.IsOpen)
            {
                isClosing = true;
                comm.Close();
            }
        }

        public void send(string str, bool isNewline, bool isHex)
        {
            int n = 0;

            if (isHex)
            {
                // Sends each pair of hex digits, in either case, as one byte; "0A ff 1" sends 0x0A
                // and 0xFF, and the single trailing digit is dropped.
                MatchCollection mc = Regex.Matches(str, @"(?i)[\da-f]{2}");
                List<byte> buf = new List<byte>();
                foreach (Match m in mc)
                {
                    buf.Add(byte.Parse(m.Value, System.Globalization.NumberStyles.HexNumber));
                }
                comm.Write(buf.ToArray(), 0, buf.Count);
                n = buf.Count;
            }
            else if (isNewline)
            {
                comm.WriteLine(str);
                // WriteLine appends NewLine, which the constructor sets to "\r\n", so 2 is added
                // to the count.
                n = str.Length + 2;
            }
            else
            {
                comm.Write(str);
                n = str.Length;

            }
            send_count += n;
        }


    }
}
