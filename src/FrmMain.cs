/*
 * Runs a serial-port firmware upgrade tool. Port names come from WMI device names or
 * SerialPort.GetPortNames, and the chosen port is opened with fixed settings and sent a version
 * query. On the upgrade button the form sends a command chosen by file size, then a background
 * thread streams the .bin file in 1024-byte chunks. Received bytes go from comm_DataReceived, via
 * Invoke, to SetTextCallbak on the UI thread, which splits them into CRLF lines and advances the
 * version, ready and format steps using shared flags. A one-second System.Timers.Timer counts to
 * 30 as a timeout after each send, and WndProc reacts to device arrival and removal by updating
 * the port list and closing or reopening the port.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using FenneLia.Utils;
using System.Text.RegularExpressions;
using CyvoToUpg;

using System.Runtime.InteropServices;
using System.Xml;
using System.Configuration;

namespace FenneLia
{

    public partial class FrmMain : Form
    {

        public FrmMain()
        {
            InitializeComponent();
        }

        #region Define variable and method

        /// <summary>
        /// Recreated on every open by initComm and set to null by CloseSerialport, so callers test
        /// for null or IsOpen before use.
        /// </summary>
        SerialPort comm;//串口对象
        /// <summary>
        /// Starts true, so received data is ignored and CloseSerialport returns early until an open
        /// succeeds; setting it again makes a second close a no-op.
        /// </summary>
        bool isClosing = true;//串口关闭标识
        /// <summary>
        /// True while comm_DataReceived is reading: a concurrent event returns at once, and
        /// CloseSerialport waits for it to drop.
        /// </summary>
        bool Listening;//串口监听标识
        /// <summary>
        /// Running total of payload bytes written by send; the CRLF that send appends is not
        /// counted.
        /// </summary>
        long send_count;//发送数据计数
        int devPort;//断开的端口
        /// <summary>
        /// Bare name of the last port the user tried to open; monitorSerialPortIn compares arrivals
        /// with it, and monitorSerialPortList reselects the entry containing it.
        /// </summary>
        private string curPort = "";//当前打开的端口

        /// <summary>
        /// Numeric part of the port name, e.g. "COM8" gives 8.
        /// </summary>
        int nPort;  //串口端口

        /// <summary>
        /// Port name such as "COM8", stripped of the device description; monitorSerialPortOut
        /// matches removals against it.
        /// </summary>
        string nPortName;   //串口名称
        int nBaudRate;   //波特率
        byte byteByteSize;  //数据位数
        string nParity;  //校验位
        float nStopBit;//停止位
        /// <summary>
        /// -1 equals SerialPort.InfiniteTimeout, so reads wait without a limit.
        /// </summary>
        int nReadTimeOut;   //最大等待时间
        public Thread TD;
        /// <summary>
        /// Directory of the last chosen file, reused as the dialog's starting folder.
        /// </summary>
        private string preFilePath = "c:";// 文件路径

        /// <summary>
        /// Timeout timer created by timeEvent; without a SynchronizingObject its Elapsed handler
        /// runs on a thread-pool thread.
        /// </summary>
        System.Timers.Timer timeInit;
        FrmMain m;

        /// <summary>
        /// Text received but not yet ending in CRLF; each parse keeps only the part after the last
        /// CRLF for the next call.
        /// </summary>
        string receiveStr = null;//收到消息记录
        /// <summary>
        /// Two-step flag for the ROOT_READY reply: the first reply sends the file length and sets
        /// it, and the second one starts the file send.
        /// </summary>
        bool isFormatOk = false;

        Thread threadSendFile;//发送文件

        /// <summary>
        /// Position in the version block: 0 idle, 1 after the "System Info:" line, 2 after one
        /// skipped line, 3 after the program version was shown.
        /// </summary>
        int verFlag = 0; //显示版本标识

        private string Version = "V2.3";//软件版本
        private bool isProd;

        /// <summary>
        /// Set when the UPGRADE_READY reply starts the send thread, so a repeated reply starts no
        /// second thread; the timeout handler also branches on it.
        /// </summary>
        private bool isUpgrading;
        /// <summary>
        /// Same guard as isUpgrading, for the thread started by the second ROOT_READY reply.
        /// </summary>
        private bool isUpgradData;
        /// <summary>
        /// Seconds counted by timeInit; at 30 ticks of 1000 ms the wait for the device is over.
        /// </summary>
        private int upgCount = 0;
        /// <summary>
        /// Set after a complete send, so that the next finished version block sends the selected
        /// language.
        /// </summary>
        private bool isUpdLang = false;
        /// <summary>
        /// Marks that a $$LANG command was sent, so a later "OK" line is shown as a successful
        /// language change.
        /// </summary>
        private bool isChangeLang = false;
        /// <summary>
        /// True once UPGRADE_START_SED was sent; the button then resends the start command instead
        /// of starting over, and a removal or the end of sendFile clears it.
        /// </summary>
        private bool isSendStart = false;
        /// <summary>
        /// Set when sendFile wrote every byte; together with isSendFile it lets the end of the next
        /// version block report success.
        /// </summary>
        private bool isSendOk = false;
        private bool isSendFile = false;

        /// <summary>
        /// Delegate passed to Invoke by comm_DataReceived and the timeout handler so that
        /// SetTextCallbak runs on the UI thread.
        /// </summary>
        private SetCallback SetText;

        #endregion

        //load类 窗口加载方法
        private void FrmMain_Load(object sender, EventArgs e)
        {

            // Paired with ResotreSleep in FrmMain_FormClosing.
            CyvoToPair.Utils.SystemSleepManagement.PreventSleep(false);

            m = this;
         
            // isProd is never set, so the else branch runs and the form uses the
            // English layout.
            if (isProd)
            {
                txtFile.Location = new System.Drawing.Point(txtFile.Location.X, 15);
                btnOpenFile.Location = new System.Drawing.Point(btnOpenFile.Location.X, 10);

                panel1.Location = new System.Drawing.Point(txtFile.Location.X-5, 45);

                btnSendFile.Location = new System.Drawing.Point(btnSendFile.Location.X, btnSendFile.Location.Y+5);
                this.Text = this.Text + Version;
            }
            else
            {
                // With the panel hidden nothing selects a language, so cmbLang.Text stays empty
                // and the language steps in SetTextCallbak that need non-empty text are skipped.
                panel1.Visible = false;

                this.Text = "ixvaTo Upgrade Tool " + Version;
                Icon = CyvoToUpg.Properties.Resources._128X128_ixvaTo;

                // Replaces the designer's Chinese captions with English ones.
                setEnLang();
            }

            // The wait window covers the port scan and is closed at the end of Load.
            waitingOpen();

            nBaudRate = Constants.BAUDRATE;
            byteByteSize = 8;
            nBaudRate = Constants.BAUDRATE;
            nStopBit = 1;
            nParity = "None";
            // With this value InitSerialport sets ReadTimeout to an infinite wait.
            nReadTimeOut = -1;

            // timeInit has to exist before enabledTimer is called, because enabledTimer uses it
            // without a null check.
            timeEvent();
            monitorSerialPort();
            // WndProc and comm_DataReceived pass these delegates to Invoke, so they are created
            // here before ports can open.
            SetText = new SetCallback(SetTextCallbak);
            DBTDeviceOut = new MonitorSerialPortChangeEventHandler(monitorSerialPortOut);
            DBTDeviceIn = new MonitorSerialPortInEventHandler(monitorSerialPortIn);

            waitingClose();
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Uses the variant that resets the controls; after an earlier close the isClosing
            // guard makes the teardown a no-op.
            CloseSerialport();
            waitingClose();

            CyvoToPair.Utils.SystemSleepManagement.ResotreSleep();
        }

        private void setEnLang()
        {
            // The English texts overwrite the designer defaults, so later checks against the
            // Chinese placeholder text no longer match.
            lblPorts.Text = "Ports:";
            btnOpen.Text = "Open";
            txtFile.Text = "File Path";
            btnOpenFile.Text = "Browse";
            btnSendFile.Text = "Upgrade now";
            lblNotice.Text = "Please don't cut off the power when you are in the procedure of upgrading.";
            lblAlert.Text = "";

            lblFormatStatus.Text = "Formating...";
    
        }

        private void enableFormatStatus(int msgFlag) {

            // Can be called from the timer or send threads; it re-enters itself on the UI thread
            // through a SetPos delegate.
            if (this.InvokeRequired)
            {
                SetPos d = new SetPos(enableFormatStatus);
                this.Invoke(d, new object[] { msgFlag });
			}
			else
			{
                // 0 clears the text and 1 shows a waiting message; any other value keeps the
                // current text, and the label is made visible in every case.
                if (msgFlag == 0)
                {
                    this.lblFormatStatus.Text = "";
                }
                else if (msgFlag == 1)
                {
                    this.lblFormatStatus.Text = "Please Waiting...";
                }
                this.lblFormatStatus.Visible = true;
			}
        }

        /// <summary>
        /// 监听端口是否有效
        /// </summary>
        private void monitorSerialPort()
        {
            // Rebuilds the drop-down from scratch and selects the last entry that contains
            // curPort. Example: entries "COM3:A" and "COM8:B" with curPort "COM8" give index 1;
            // with curPort "" every entry matches, so the last one is selected.
            string[] serialPorts = searchAvailableSerialPort();
            int index = 0;
            int j = 0;
            cobPort.Items.Clear();
            for (j = 0; j < serialPorts.Length; j++)
            {
                cobPort.Items.Add(serialPorts[j]);

                if (serialPorts[j].Contains(curPort))
                {
                    index = j;
                }
            }

            // After the loop j equals the number of ports, so an empty list leaves no selection.
            if (j > 0)
            { 
                this.cobPort.SelectedIndex = index;            
            }
        }

        /// <summary>
        /// 查询可用的串口
        /// </summary>
        /// <returns>返回可用端口号字符串数组</returns>
        private string[] searchAvailableSerialPort()
        {
            string[] serialPorts = searchSerialPort();
            // Only a non-empty result is reformatted; null or empty passes through.
            if (serialPorts != null && serialPorts.Length > 0)
            {
                serialPorts = proceStrForSerialPort(serialPorts);
            }
            return serialPorts;

        }

        /// <summary>
        /// 系统环境:WIN7下运行
        /// 处理正则获得的字符串
        /// </summary>
        /// <param name="strs">未处理的获取的字符串数组</param>
        /// <returns>处理后的字符串数组"com8:USB-SERIAL CH340"</returns>
        private string[] proceStrForSerialPort(string[] strs)
        {
            // Turns "Name (COMx)" into "COMx:Name ". Example: "USB Serial Port (COM8)" becomes
            // "COM8:USB Serial Port " with the space before the parenthesis kept; names without a
            // '(' after the first character are dropped.
            ArrayList alPort = new ArrayList();
            string sPort = null;
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i].IndexOf('(') > 0)
                {
                    sPort = strs[i].Substring(strs[i].IndexOf('(') + 1, strs[i].IndexOf(')') - strs[i].IndexOf('(') - 1) + ":" + strs[i].Substring(0, strs[i].IndexOf('('));
                    alPort.Add(sPort);
                }
            }
            // Copies the ArrayList into a typed array of the same length.
            string[] processedStr = new string[alPort.Count];
            for (int i = 0; i < processedStr.Length; i++)
            {
                processedStr[i] = (string)alPort[i];
            }
            return processedStr;
        }

        /// <summary>
        /// 系统环境:WIN7下运行
        /// 搜索串口
        /// </summary>
        /// <returns></returns>
        private string[] searchSerialPort()
        {
            // WMI device names are preferred, and the plain .NET port list is used only when that
            // query returns null.
            string[] hardwareInfos = CyvoToPair.Utils.SerialPortManager.MulGetHardwareInfo(CyvoToPair.Utils.SerialPortManager.HardwareEnum.Win32_PnPEntity, "Name");
            if (hardwareInfos != null)
            {
                return hardwareInfos;
            }

            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            if (ports != null)
            {
                return ports;
            }

            return null;
        }

        /// <summary>
        /// 更新appConfig中key的值
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="KeyValue"></param>
        private static void UpdateAppConfig(string AppKey, string KeyValue)
        {
            // Loads the application's .config file, sets the value attribute of the first add
            // element whose key matches, saves the file and refreshes appSettings so
            // ConfigurationManager reads the new value; if the key is absent the node is null and
            // the cast element throws.
            XmlDocument doc = new XmlDocument();
            // No XmlResolver, so no external resources are fetched while loading.
            doc.XmlResolver = null;

            doc.Load(Application.ExecutablePath + ".config");
            XmlNode node = doc.SelectSingleNode("//add[@key='" + AppKey + "']");
            XmlElement element = (XmlElement)node;
            element.SetAttribute("value", KeyValue);
            doc.Save(Application.ExecutablePath + ".config");
            ConfigurationManager.RefreshSection("appSettings");
        }

        //重新检测端口
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Rescans the ports; the designer hides this button.
            monitorSerialPort();
        }

        private void waitingOpen()
        {
            // Centres the wait window on the form, offset left 115 and up 42; for a form at Left
            // 100 with Width 592, x = 100 + 296 - 115 = 281.
            int x = this.Left + this.Width / 2 - 115;
            int y = this.Top + this.Height / 2 - 42;
            WaitFormService.CreateWaitForm("", x, y);
        }

        private void waitingClose()
        {
            WaitFormService.CloseWaitForm();
        }


        private void timeEvent() {
            // The timer is created disabled; sendFile's finally enables it, and since AutoReset
            // stays at its default it ticks every second until enabledTimer(false).
            timeInit = new System.Timers.Timer();

            //到达时间的时候执行事件；   
            timeInit.Elapsed += new ElapsedEventHandler(timeInit_Elapsed);

            //设置时间间隔为1秒（1000毫秒）；   
            timeInit.Interval = 1000;   //1秒  
            timeInit.Enabled = false;
        }

        //到时间之后所触发的事件
        private void timeInit_Elapsed(object source, ElapsedEventArgs e) {
            // After 30 ticks, about 30 seconds after a send ended without the version reply that
            // stops it, the timer is stopped and reset.
            upgCount++;
            if (upgCount >= 30)
            {
                upgCount = 0;
                enabledTimer(false);
                enableFormatStatus(0);

                // If no thread was started by the ready reply (isUpgrading false, as after the
                // ROOT_READY path), the ready text is fed to SetTextCallbak as though the device
                // sent it, which starts sendFile; otherwise the upgrade is reported failed.
                if (!isUpgrading)
                {
                    // Invoked on the UI thread, like received data, so the two parses never overlap.
                    this.Invoke(SetText, new string[] { Constants.UPGRADE_READY_REC });
                }
                else
                {
                    MessageBox.Show("Upgrade failed, please try again");

                    enableBtnSendFile(true);
                    enableFileBtn(true);
                }

            }

        }

        /// <summary>
        /// Called from both the UI and timer threads; stopping also clears the counter, so a
        /// restart counts a fresh 30 seconds.
        /// </summary>
        private void enabledTimer(bool r)
        {
            if (!r)
            {
                upgCount = 0;
            }
            if (timeInit.Enabled != r) {
                timeInit.Enabled = r;
            }        
        }
        //使检测端口、更新端口、打开端口和发送文件中的内容使能化 
        private void enableItem(bool r)
        {
            // Locks port selection while a port is open and unlocks it after a close.
            cobPort.Enabled = r;
            btnOpen.Enabled = r;
            btnClear.Enabled = r;
        }
        #region COMM Operation

        /// <summary>
        /// 初始化串口信息
        /// </summary>
        /// <returns></returns>
        private void initComm()
        {

            // A fresh SerialPort is made on every open; the handler added here is removed again in
            // CloseSerialport.
            comm = new SerialPort();
            comm.DataReceived += new SerialDataReceivedEventHandler(comm_DataReceived);
        
        }
        /// <summary>
        /// 对串口的数据进行接收并发送到指定位置
        /// </summary>
        /// <param name="sender">事件产生的对象</param>
        /// <param name="e">事件的数据</param>
        private void comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on a SerialPort worker thread. It returns at once while closing or during
            // another read; bytes left behind are picked up by the next event.
            if (isClosing || (Listening))
            {
                return;
            }

            try
            {
                Listening = true;
                // Reads exactly what is buffered now, which may be part of a line or several
                // lines.
                int n = comm.BytesToRead;
                byte[] buf = new byte[n];
                comm.Read(buf, 0, n);
                
                // Invoke is synchronous, so Listening stays true until the UI thread has parsed
                // the text; CloseSerialport's DoEvents loop is what lets this call finish while it
                // waits.
                this.Invoke(SetText, new string[] { byteToStr(buf) });

                return;
            }
            catch
            {
                // Read or Invoke failures are swallowed and that chunk of data is lost.
                return;
            }
            finally
            {
                Listening = false;//我用完了，ok了，打开吧
            }
        }
        /// <summary>
        /// 设置端口消息接收形式委托代理方法
        /// </summary>
        private delegate void SetCallback(string s);
        /// <summary>
        /// 设置端口消息接收委托实现方法
        /// </summary>
        /// <param name="inputStr"></param>
        private void SetTextCallbak(string str)
        {
            // Runs on the UI thread. New text is appended to the stored tail, split on CRLF and
            // scanned line by line; the last element, which has no CRLF yet, is also scanned but
            // becomes the new tail. Example: tail "ab" plus "c\r\nOK\r\nLA" gives "abc", "OK",
            // "LA", and "LA" is kept.
            if (str == "")
            {
                return;
            }
            if (receiveStr == null || receiveStr.Equals(""))
            { 
                receiveStr = str;
            } else {
                receiveStr = receiveStr + str;
            }            

            try
            {            
                // Chunk size and pause handed to sendFile for every send thread started here.
                int sendBuf = 1024;
                int sleepInterval = 10;

                int i = 0;
                string curStr = null;
                // Splits on the literal CRLF; the IgnoreCase option has no effect on that pattern.
                string[] strs = Regex.Split(receiveStr, "\r\n", RegexOptions.IgnoreCase);

                int strsLen = strs.Length;
                for (i = 0; i < strsLen; i++)
                {
                    curStr = strs[i].Trim();

                    // Starts the version block; the header line itself is consumed.
                    if(curStr == "System Info:"){
                        verFlag = 1;
                        continue;
                    }
                    // The i < strsLen - 1 checks let only complete lines advance the block; the
                    // incomplete tail is parsed again on the next call. Here the first line after
                    // the header is skipped.
                    if (verFlag == 1 && i < strsLen - 1)
                    {
                        verFlag = 2;
                        continue;
                    }
                    else if (verFlag == 2 && i < strsLen - 1)
                    {
                        // The second line after the header is the program version. Example:
                        // "System Info:", "X", "V1.0", "Y" shows V1.0 and ends with verFlag back
                        // at 0.
                        lblProgVer.Text = curStr;
                        verFlag = 3;
                        continue;
                    }
                    else if (verFlag == 3 && i < strsLen - 1)
                    {
                        // The block after a finished send is the device's success signal: the
                        // waiting text is cleared, the controls are re-enabled and the timeout is
                        // stopped.
                        if (isSendFile && isSendOk)
                        {
                            enableFormatStatus(0);
                            enableBtnSendFile(true);
                            enableFileBtn(true);
                            enabledTimer(false);

                            lblChangeLang.Text = "Upgrade Successed!";
                        }                                             
                        verFlag = 0;

                        // The 2-second sleep blocks the UI thread before the language command is
                        // sent; isUpdLang is cleared so the command is sent once per upgrade.
                        if (isUpdLang && cmbLang.Text != "")
                        {
                            Thread.Sleep(2000);
                            string langId = Constants.getLangId(cmbLang.Text);                           
                            WriteTextToCom("$$LANG=" + langId, false);
                            isChangeLang = true;
                            isUpdLang = false;
                        }
                        continue;
                    }
                    else if (curStr.StartsWith("LANG") && curStr.IndexOf("def") > 0)
                    {
                        lblEEPROMVer.Text = curStr;
                        continue;
                    }
                    else if (curStr.Equals("OK"))
                    {
                        // "OK" counts as a language-change confirmation only after a $$LANG
                        // command was sent; otherwise it is ignored.
                        if (isChangeLang && cmbLang.Text != "")
                        {
                            lblChangeLang.Text = "修改语言成功";
                        }
                    }
                    else if (curStr.StartsWith(Constants.UPGRADE_KEY_REC))
                    {
                        // The key reply sends the start command once; sendStartCmd sets
                        // isSendStart, so repeated replies do nothing.
                        if (!isSendStart)
                        {
                            sendStartCmd();
                        }                     
                        continue;
                    }
                    else if (curStr.StartsWith(Constants.UPGRADE_READY_REC))
                    {
                        // Starts exactly one send thread per attempt; initSendStat clears
                        // isUpgrading for the next attempt.
                        if (!isUpgrading)
                        {
                            isUpgrading = true;
                            waitingClose();
                            enabledTimer(false);

                            threadSendFile = new Thread(() => sendFile(sendBuf, sleepInterval));
                            threadSendFile.Start();                            
                        }

                        continue;
                    }
                    else if (curStr.StartsWith(Constants.ROOT_READY_REC))
                    {
                        // The first ROOT_READY answers with the file length, and a later one,
                        // after a 2-second pause on the UI thread, starts the send thread once.
                        if (isFormatOk)
                        {
                            if (!isUpgradData)
                            {
                                isUpgradData = true;
                                waitingClose();
                                Thread.Sleep(2000);

                                threadSendFile = new Thread(() => sendFile(sendBuf, sleepInterval));
                                threadSendFile.Start();                                
                            }
                        }
                        else 
                        {
                            isFormatOk = true;

                            // The file is opened only to read its length; if it is missing or
                            // locked the exception goes to the catch below. Example: a 307200-byte
                            // file sends "E2UPDATE=0,307200".
                            FileStream fs = new FileStream(txtFile.Text.Trim(), FileMode.Open, FileAccess.Read);
                            BinaryReader br = new BinaryReader(fs);
                            long numBytes = fs.Length;
                            br.Close();
                            fs.Close();

                            Thread.Sleep(1000);

                            WriteTextToCom("E2UPDATE=0," + numBytes.ToString(), false);

                            lblFormatStatus.Visible = false;
                        }

                        continue;
                    }

                }

                // Keeps the text after the last CRLF, which is empty when the data ended with
                // CRLF.
                receiveStr = strs[strs.Length - 1];

            }
            catch (Exception ex)
            {
                // Any exception in the scan drops the buffered text, so the next call starts from
                // new data.
                receiveStr = "";
                // The firmware file could not be read (deleted or locked): the upgrade fails.
                waitingClose();
                MessageBox.Show("Upgrade failed, please try again,Err:" + ex.Message);
                enableBtnSendFile(true);
                enableFileBtn(true);
            }
        }

        /// <summary>
        /// byte[]转byte 
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private string byteToStr(Byte[] bytes)
        {
            // Zero bytes are removed before decoding with Encoding.Default; {0x4F, 0x00, 0x4B}
            // becomes "OK", and a null array gives "".
            if (bytes != null)
            {
                List<Byte> bList = new List<Byte>();
                for (int i = 0; i < bytes.Length; i++)
                {
                    if (bytes[i] > 0)
                        bList.Add(bytes[i]);
                }

                return Encoding.Default.GetString(bList.ToArray());
            }
            else
            {
                return "";
            }
        }

        //发送方法
        private void WriteTextToCom(string sendText, bool chHex)
        {
            // Every caller passes chHex false, so commands go out as text with CRLF appended by
            // send.
            if (sendText == "")
            {
                return;
            }


            try
            {
                // A closed or missing port shows a message instead of throwing.
                if (comm == null || !comm.IsOpen)
                {
                    MessageBox.Show(Constants.OPEN_PORT_MSG_ZH);
                    return;
                }
                send(sendText, true, chHex);//调用发送数据方法，发送文本框里的内容

            }
            catch (UnauthorizedAccessException ex)
            {
                // These catches report the exceptions send rethrows after it has closed the port.
                MessageBox.Show("send:"+ex.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("send ex:"+ex.ToString());
            }
        }


        private void send(string str, bool isNewline, bool isHex)
        {

            try
            {

                // A closed port makes the call a silent no-op.
                if (!comm.IsOpen)
                {
                    return;
                }

                int n = 0;
                if (isHex)
                {

                    // Hex mode takes every pair of hex digits; "0A ff 1" writes 0x0A and 0xFF and
                    // ignores the lone "1".
                    MatchCollection mc = Regex.Matches(str, @"(?i)[\da-f]{2}");
                    List<byte> buf = new List<byte>();
                    foreach (Match m in mc)
                    {
                        buf.Add(Convert.ToByte(m.Value, 16));
                    }
                    comm.Write(buf.ToArray(), 0, buf.Count);
                    n = buf.Count;
                }
                else if (isNewline)
                {

                    str += "\r\n";
                    byte[] outCom = System.Text.Encoding.Default.GetBytes(str);//获取编码为ansi，包括中文，str2
                    n = outCom.Length;
                    comm.Write(outCom, 0, n);
                    // The two CRLF bytes are left out of the count.
                    n = n - 2;
                }
                else
                {
                    byte[] outCom = System.Text.Encoding.Default.GetBytes(str);
                    n = outCom.Length;
                    comm.Write(outCom, 0, n);
                }

                send_count += n;

            }
            catch
            {
                // Any write failure closes the port, resets the port controls, closes the wait
                // window and re-enables sending, then goes to the caller, which reports it.
                CloseSerialport();
                waitingClose();
                enableBtnSendFile(true);
                throw;
            }

        }
        /// <summary>
        /// 根据控件的值初始化串口的属性
        /// </summary>
        /// <returns>true or false</returns>
        private void InitSerialport()
        {
            // Copies the settings fields onto the new port; it runs between initComm and Open
            // because SerialPort refuses a new PortName while open.
            comm.PortName = nPortName;
            comm.BaudRate = nBaudRate;
            comm.DataBits = byteByteSize;
            //导入停止位信息
            // Float equality is fine here because the values come from exact literals.
            if (nStopBit == 0.0f)
            {
                comm.StopBits = System.IO.Ports.StopBits.None;
            }
            else if (nStopBit == 1.5f)
            {
                comm.StopBits = System.IO.Ports.StopBits.OnePointFive;
            }
            else if (nStopBit == 1.0f)
            {
                comm.StopBits = System.IO.Ports.StopBits.One;
            }
            else if (nStopBit == 2.0f)
            {
                comm.StopBits = System.IO.Ports.StopBits.Two;
            }
            else
            {
                // Any stop-bit value not listed falls back to one stop bit.
                comm.StopBits = System.IO.Ports.StopBits.One;
            }
            //获取校验位
            switch (nParity)
            {
                // A parity string not listed leaves the port's default parity.
                case "None":
                    comm.Parity = System.IO.Ports.Parity.None;
                    break;
                case "Odd":
                    comm.Parity = System.IO.Ports.Parity.Odd;
                    break;
                case "Even":
                    comm.Parity = System.IO.Ports.Parity.Even;
                    break;
                case "Mark":
                    comm.Parity = System.IO.Ports.Parity.Mark;
                    break;
                case "Space":
                    comm.Parity = System.IO.Ports.Parity.Space;
                    break;

            }
            comm.ReadTimeout = nReadTimeOut;

        }

        /// <summary>
        /// 创建串口对象
        /// </summary>
        /// <returns>
        /// 1成功  2失败
        /// </returns>
        int OpenSerialport()
        {
            // Returns 1 on success and 2 on failure, after showing the exception message.
            try
            {
                initComm();
                InitSerialport(); //根据界面控件的值初始化串口

                comm.Open();//"打开串口失败!"
                // Only after Open succeeds does comm_DataReceived stop ignoring data.
                isClosing = false;

                return (1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Clearing isClosing lets the following CloseSerialport get past its guard and
                // tear down the half-built port and reset the controls.
                isClosing = false;
                CloseSerialport();
                return (2);
            }

        }

        /// <summary>
        /// 打开端口
        /// </summary>
        void open()
        {
            //打开
            if (OpenSerialport() == 1)
            {
                // On success the port controls lock, the mode and file controls unlock, and the
                // version query is sent; its reply is parsed by SetTextCallbak.
                enableItem(false);
                EnableRboBtn(true);

                WriteTextToCom(Constants.GET_VER, false);
       
            }
            else
            {
                // On failure the port controls stay usable for another try.
                enableItem(true);
            }
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        public void CloseSerialport()
        {
            // Close variant that also resets the controls to the closed state.
            CloseSerialport(true);
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        public void CloseSerialport(bool isCloseByClick)
        {
            try
            {
                // Makes closing idempotent; the return still runs the finally block, so the
                // controls are reset even when the port was already closed.
                if (isClosing) return;
                isClosing = true;
                // Pumps messages until an in-flight receive ends; without DoEvents its synchronous
                // Invoke onto this thread would never run.
                while (Listening)
                {
                    Application.DoEvents();
                }

                //反初始化串口类
                comm.DataReceived -= new SerialDataReceivedEventHandler(comm_DataReceived);

                comm.Close();//close the serialport
                comm.Dispose();
                // Null marks the port as gone for the null checks in WriteTextToCom and sendFile.
                comm = null;
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                // false is used when a reconnect reopens the port, so the UI keeps its state.
                if (isCloseByClick)
                {
                    enableItem(true);//使端口、检测按钮能用 
                    EnableRboBtn(false);
                    EnableFileBtn(false);
                    EnableInterval(false);

                }
            }

        }
        #endregion

        /// <summary>
        /// 处理端口的字符串
        /// </summary>
        /// <param name="spName">端口名</param>
        /// <returns></returns>
        private string proceGetOpenSerialPortName(string spName)
        {
            // Takes the part before ':' and cuts it at the first '-' after the first character;
            // "COM8:USB Serial Port " gives "COM8", "COM8-1:X" gives "COM8", and a name without
            // ':' is returned unchanged.
            if (spName.IndexOf(":") < 0)
            {
                return spName;
            }

            string portName = spName.Substring(0, spName.IndexOf(':'));
            if (portName.IndexOf('-') > 0)
            {
                portName = portName.Substring(0, portName.IndexOf('-'));
            }
            return portName;
        }

        #region UI 界面操作方法

        /// <summary>
        /// 打开端口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpen_Click(object sender, EventArgs e)
        {           
            // An empty list leaves nothing to open.
            if (this.cobPort.Items.Count <= 0)
            {
                return;
            }

            try
            {
                nPortName = proceGetOpenSerialPortName(this.cobPort.Text.Trim());
                // curPort is set before opening, so reconnect detection tracks this port even if
                // the open fails.
                curPort = nPortName;
                if (nPortName != "") {
                    // Parses the text after the first three characters, e.g. "COM8" gives 8; a
                    // parse error is swallowed and the open is still attempted.
                    nPort = Convert.ToInt16(nPortName.Substring(3));
                }
            }
            catch
            { }

            open();
            
        }


        //更新端口
        private delegate void MonitorSerialPortChangeEventHandler(string portName);
        /// <summary>
        /// Called through Invoke from WndProc when a serial port disappears.
        /// </summary>
        private MonitorSerialPortChangeEventHandler DBTDeviceOut;
        private MonitorSerialPortInEventHandler DBTDeviceIn;

        //端口删除
        private void monitorSerialPortOut(string portName)
        {
            // Removes only the first entry containing the removed name, e.g. "COM8" removes
            // "COM8:USB Serial Port ".
            for (int i = 0; i < this.cobPort.Items.Count; i++)
            {
                if (this.cobPort.Items[i].ToString().Contains(portName))
                {
                    this.cobPort.Items.RemoveAt(i);
                    break;
                }
            }

            // If the removed port is the one opened, it is closed with the controls reset and the
            // version labels cleared.
            if (nPortName != null && nPortName.Contains(portName))
            {
                CloseSerialport();
                lblProgVer.Text = "";
                lblEEPROMVer.Text = "";
            }
        }

        //端口添加
        private delegate void MonitorSerialPortInEventHandler(string inPort);

        private void monitorSerialPortIn(string inPort)
        {

            // When the open port comes back after a reconnect, it is reopened without resetting
            // the UI. That only happens if the port was not closed by the user or on removal;
            // otherwise it is listed again below when it is missing.
            if (inPort == curPort)
            {
                //当前端口

                if (!isClosing)
                {
                    // Keeps the controls as they are and reopens with the same fields; upgCount
                    // restarts so the timeout counts from the reconnect.
                    CloseSerialport(false);

                    OpenSerialport();

                    upgCount = 0;
                    return;
                }
            }

            //端口添加
            bool flag = false;
            // Adds the bare name, such as "COM8", only when no entry already contains it;
            // proceGetOpenSerialPortName returns such a name unchanged.
            for (int i = 0; i < this.cobPort.Items.Count; i++)
            {
                if (this.cobPort.Items[i].ToString().Contains(inPort))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                cobPort.Items.Add(inPort);
            }

        }

        //更新端口通知
        /// <summary>
        /// WPARAM 值，可能的值为：   
        ///    DBT_DEVICEARRIVAL 代表io硬件已经成功连接。   
        ///    DBT_DEVICEREMOVECOMPLETE 代表硬件已经被拔掉。   
        ///    需要用到的是：   
        ///    DBT_DEVICEARRIVAL, DBT_DEVICEREMOVECOMPLETE   
        /// </summary>
        public const int WM_DEVICECHANGE = 0x219;				//移动设备事件
        public const int DBT_DEVICEARRIVAL = 0x8000;            //代表io硬件已经成功连接
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;   //代表硬件已经被拔掉
        public const uint DBT_DEVTYP_PORT = 3;
        /// <summary>
        /// 设备广播参数结构，用来描述广播什么设备变更   
        /// </summary>
        private struct DEV_BROADCAST_HDR
        {
            /// <summary>
            /// Header layout of three 32-bit fields read from LParam; dbch_devicetype tells the
            /// port notifications apart.
            /// </summary>
            public uint dbch_size;          //可变长度广播结构的总大小。该成员的值，包括额外的可变长度的数据。    
            public uint dbch_devicetype;    //设备的类型  
            public uint dbch_reserved;      //保留供内部使用  
        }

        /// <summary>
        /// Used only for its 12-byte size, which locates the port name that follows the header.
        /// </summary>
        protected struct DEV_BROADCAST_PORT_Fixed
        {
            public UInt32 dbcp_size;
            public UInt32 dbcp_devicetype;
            public UInt32 dbcp_reserved;
        }

        /// <summary>
        /// 重写系统事件
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //响应硬件添加/拔出事件
            try
            {
                if (m.Msg == WM_DEVICECHANGE)    //收到移动设备更改的事件
                {
                    // The event code sits in WParam and the broadcast structure is pointed to by
                    // LParam.
                    int wparam = m.WParam.ToInt32();

                    if (wparam == DBT_DEVICEARRIVAL)//判断该消息是否 插入设备
                    {
                        DEV_BROADCAST_HDR dbh = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));
                        if (dbh.dbch_devicetype == DBT_DEVTYP_PORT)//如果是串口设备
                        {
                            // The port name is a UTF-16 string right after the fixed 12-byte
                            // header of DEV_BROADCAST_PORT.
                            string portName = Marshal.PtrToStringUni((IntPtr)(m.LParam.ToInt64() + Marshal.SizeOf(typeof(DEV_BROADCAST_PORT_Fixed))));

                            // WndProc runs on the UI thread, so this Invoke runs the handler
                            // directly.
                            this.Invoke(DBTDeviceIn, new string[] { portName});

                        }
                    }
                    else if (wparam == DBT_DEVICEREMOVECOMPLETE)//判断该消息是否 拔出设备
                    {
                        // Any device removal, not only ports, stops the timeout, clears the start
                        // state and re-enables the upgrade button.
                        upgCount = 0;
                        enabledTimer(false);

                        isSendStart = false;
                        enableBtnSendFile(true);

                        // A removed serial port leaves the list, and is closed when it is the open one.
                        DEV_BROADCAST_HDR dbh = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));
                        if (dbh.dbch_devicetype == DBT_DEVTYP_PORT)
                        {
                            string portName = Marshal.PtrToStringUni((IntPtr)(m.LParam.ToInt64() + Marshal.SizeOf(typeof(DEV_BROADCAST_PORT_Fixed))));
                            this.Invoke(DBTDeviceOut, new string[] { portName });
                        }
                    }
                }
                // The base call is inside the try, so its exceptions are swallowed as well.
                base.WndProc(ref m);
            }
            catch (ThreadAbortException)
            {
                //异常在关闭窗口或线程中主动abort，可以不捕获
            }
            catch (Exception)
            {

            }
        }

        private void btnPair_Click(object sender, EventArgs e)
        {
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 选择文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            lblAlert.Text = "";

            string file = "";
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = preFilePath;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Filter = "bin files(*.bin)|*.bin|hex files(*.hex)|*.hex|All files(*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                file = openFileDialog1.FileName;
                // The folder is remembered even when the chosen file is later rejected.
                preFilePath = Path.GetDirectoryName(file);
                txtFile.Text = file;

                if (!File.Exists(file))
                {
                    return;
                }
                // Only a name ending in ".bin" in any case enables sending; a .hex file is shown
                // in the box but the button stays disabled.
                if (!file.Substring(file.Replace("\\", "/").LastIndexOf("/") + 1).ToLower().EndsWith(".bin")) {
                    return;
                }
                btnSendFile.Enabled = true;
            }
        }

        /// <summary>
        /// 发送文件--升级
        /// 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendFile_Click(object sender, EventArgs e)
        {
            // Clears the success flags so that only this attempt's version block can report
            // success.
            isSendFile = false;
            isSendOk = false;

            // After a start command the button resends it instead of starting a new upgrade.
            if (isSendStart)
            {
                sendStartCmd();
            }
            else
            {                
                sendUpgradeFile();
            }
        }

        /// <summary>
        /// 发送升级文件
        /// </summary>
        private void sendUpgradeFile()
        {
            if (txtFile.Text == "")
            {
                lblAlert.Text = Constants.SELECT_FILE_MSG_ZH;
                return;
            }
            if (!File.Exists(txtFile.Text.Trim()))
            {
                lblAlert.Text = Constants.FILE_EXISTS_MSG_ZH;
                return;
            }

            // Resets labels and flags, disables the buttons and shows the wait window before any
            // command is sent.
            initSendStat(true); 

            try
            {
                
                FileStream fs = new FileStream(txtFile.Text.Trim(), FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                long numBytes = fs.Length;
                isFormatOk = false;
                br.Close();
                fs.Close();

                // 204800 bytes (200 KiB) chooses the path: a 150000-byte file gets the upgrade
                // command and later the ready reply, while a 300000-byte file gets the format
                // command and the two-step ROOT_READY handling.
                if (numBytes < 204800)
                {
                    WriteTextToCom(Constants.UPGRADE_COMM_SED, false);
                }
                else
                {
                    lblFormatStatus.Visible = true;
                    WriteTextToCom(Constants.EEPROM_FORMAT_CMD, false);
                }

            }
            catch
            {
                // Any failure just re-enables the button.
                enableBtnSendFile(true);
            }
			
        }

        /// <summary>
        /// 初始化发送状态
        /// </summary>
        /// <param name="isShowWaiting">为false 按键触发，显示其他的等待，用于界面处理</param>
        private void initSendStat(bool isShowWaiting)
        {
            // Clears the labels and per-attempt flags so that replies from an earlier attempt no
            // longer count.
            lblEEPROMVer.Text = "";
            lblProgVer.Text = "";
            lblChangeLang.Text = "";
            lblAlert.Text = "";
            isChangeLang = false;

            enableBtnSendFile(false);
            EnableFileBtn(false);

            upgCount = 0;

            isUpdLang = false;
            isUpgradData = false;
            isUpgrading = false;
            if (isShowWaiting)
            {
                waitingOpen();
            }
        }

        /// <summary>
        /// 发送开始升级命令
        /// </summary>
        private void sendStartCmd() {

            if (txtFile.Text == "")
            {
                lblAlert.Text = Constants.SELECT_FILE_MSG_ZH;
                return;
            }
            if (!File.Exists(txtFile.Text.Trim()))
            {
                lblAlert.Text = Constants.FILE_EXISTS_MSG_ZH;
                return;
            }

            try
            {

                FileStream fs = new FileStream(txtFile.Text.Trim(), FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                long numBytes = fs.Length;
                isFormatOk = false;
                br.Close();
                fs.Close();

                // The start command accepts only files under 204800 bytes; larger ones show an
                // error and nothing is sent.
                if (numBytes < 204800)
                {
                    initSendStat(false);

                    isSendStart = true;
                    // The 500 ms pause runs on the calling thread, which is the UI thread here or
                    // in SetTextCallbak.
                    Thread.Sleep(500);
                    WriteTextToCom(Constants.UPGRADE_START_SED, false);

                }
                else {

                    lblAlert.Text = Constants.FILE_ERROR_MSG_EN;
                }
            }
            catch
            {
                enableBtnSendFile(true);
            }
        }
        /// <summary>
        /// 发送文件方法
        /// </summary>
        /// <param name="sendBuf">数据块大小</param>
        /// <param name="sleepInterval">时间间隔</param>
        void sendFile(int sendBuf, int sleepInterval)
        {

            // Runs on threadSendFile. It writes the file in sendBuf-sized chunks, updates the
            // progress bar and finally arms the timeout.
            if (txtFile.Text == "")
            {
                return;
            }
            if (!File.Exists(txtFile.Text.Trim()))
            {
                // The file went missing before the device was ready: the upgrade fails.
                MessageBox.Show("Upgrade failed, please try again");
                enableBtnSendFile(true);
                enableFileBtn(true);
                return;
            }

            if (comm == null || !comm.IsOpen)
            {
                lblAlert.Text = Constants.OPEN_PORT_MSG_ZH;
                return;
            }

            byte[] byteSendFile;

            FileStream fs = new FileStream(txtFile.Text.Trim(), FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            long numBytes = fs.Length;
            int numSend = 0;
            long sendCount = 0; //已发数量
            int sendCountInterver = 0;//一次发送数量
            // Marks that a send has begun; success is reported later only when isSendOk is also
            // set.
            isSendFile = true;

            enableFileBtn(false);
            // The bar runs 0 to 100 and shows percent, not bytes.
            initProgressBar(0, 100, true);
            

            try
            {
                // The loop ends when the port closes or when the thread aborts itself after the
                // last chunk.
                while (comm.IsOpen)
                {                    
                    // sendBuf is always 1024 from its callers, so only the chunked branch
                    // runs.
                    if (sendBuf == 0)
                    {
                        for (sendCount = 0; sendCount < numBytes; sendCount++)
                        {
                            byteSendFile = br.ReadBytes(1);
                            comm.Write(byteSendFile, 0, byteSendFile.Length);

                            numSend = Convert.ToInt32((sendCount * 100) / numBytes);//计算百分比
                            runProgressBar(numSend);
                        }

                        br.Close();
                        fs.Close();
                        threadSendFile.Abort();
                    }
                    else
                    {
                        // ReadBytes returns fewer bytes at the end of the file and none after it.
                        // Example: a 5000-byte file goes out as four 1024-byte chunks, then 904
                        // bytes, then an empty read.
                        byteSendFile = br.ReadBytes(sendBuf);

                        if (byteSendFile.Length == 0)
                        {
                            // An empty read means end of file, so a CRLF is written as the
                            // terminator and the thread aborts itself.
                            byte[] byteSendFileEnd = Encoding.Default.GetBytes("\r\n");
                            comm.Write(byteSendFileEnd, 0, byteSendFileEnd.Length);

                            br.Close();
                            fs.Close();
                            threadSendFile.Abort();
                        }
                        
                       
                        sendCountInterver = byteSendFile.Length;
                        comm.Write(byteSendFile, 0, sendCountInterver);
                        sendCount += sendCountInterver;

                        // Integer percentage; after the first chunk of 5000 bytes, 1024 * 100 /
                        // 5000 = 20.
                        numSend = Convert.ToInt32((sendCount * 100) / numBytes);//计算百分比
                        runProgressBar(numSend);

                        // The pause applies only while the hidden box, checked by default, stays
                        // checked.
                        if (chkSendInterval.Checked && sleepInterval > 0)
                        {
                            Thread.Sleep(sleepInterval);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                br.Close();
                fs.Close();
                threadSendFile.Abort();
                MessageBox.Show("Upgrade failed, please try again,Err:" + ex.Message);

                enableBtnSendFile(true);
                enableFileBtn(true);
            }
            finally 
            {
                // Also closes the file when the loop ends because the port closed.
                br.Close();
                fs.Close();
                // Hides the bar, closes the wait window and starts the 30-second timeout whatever
                // the outcome.
                initProgressBar(0, 100, false);
                waitingClose();
                enabledTimer(true);

                // Success means every byte was written; the final confirmation still comes from
                // the next version block or the timeout.
                if (sendCount == numBytes)
                {
                    isUpdLang = true;
                    isSendOk = true;

                    enableFormatStatus(1);
                }
                else
                {
                    enableBtnSendFile(true);
                    enableFileBtn(true);
                    MessageBox.Show("Upgrade failed, please try again");
                }
                isSendStart = false;
            }
            
        }

        /**
         * 是否能用文件选择按钮
         */
        void enableFileBtn(bool b)
        {
            try
            {
                // Re-enters itself on the UI thread when called from a worker.
                if (btnSendFile.InvokeRequired)
                {
                    SetSendSBBtn dev = new SetSendSBBtn(enableFileBtn);
                    this.Invoke(dev, new object[] { b });
                }
                else
                {
                    // true clears the file path, so a file has to be chosen again before sending,
                    // while false also disables the upgrade button; the mode, file and interval
                    // controls follow the value in both cases.
                    if (b)
                    {
                        txtFile.Text = "";
                    }
                    else
                    {
                        btnSendFile.Enabled = b;
                    }
                    EnableRboBtn(b);
                    EnableFileBtn(b);
                    EnableInterval(b);
                }
            }
            catch
            {
            } 
        }

        private delegate void SetSendSBBtn(bool v);

        /**
         * 是否激活发送见按钮，防止多次点击
         */
        void enableBtnSendFile(bool b)
        {
            try
            {
                // Exceptions from the marshalled call are swallowed.
                if (btnSendFile.InvokeRequired)
                {
                    SetSendSBBtn dev = new SetSendSBBtn(enableBtnSendFile);
                    this.Invoke(dev, new object[] { b });
                }
                else
                {                    
                    btnSendFile.Enabled = b;
                }
            }
            catch
            {
            }
        }

        private delegate void dInitProgressBar(int min, int max, bool v);

        private void initProgressBar(int min, int max, bool v)
        {
            // Marshals to the UI thread, then resets the bar to 0 within the new bounds and shows
            // or hides it and the label.
            if (this.InvokeRequired)
            {
                dInitProgressBar dev = new dInitProgressBar(initProgressBar);
                this.Invoke(dev, new object[] { min, max, v });
                return;
            }

            progBarSendFile.Visible = v;
            progBarSendFile.Value = 0;
            progBarSendFile.Minimum = min;
            progBarSendFile.Maximum = max;
            lblSendRate.Text = "0%";
            lblSendRate.Visible = v;

        }

        private void runProgressBar(int ipos)
        {
            if (this.InvokeRequired)
            {
                SetPos si = new SetPos(runProgressBar);
                this.Invoke(si, new object[] { ipos });
                return;
            }
            
            // Expects 0 to 100 as computed in sendFile.
            this.progBarSendFile.Value = ipos;
            this.lblSendRate.Text = ipos + "%";
        }

        private delegate void SetPos(int ipos);
        #endregion

        /// <summary>
        /// 选择命令[传感器 升级选项操作按键升级]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoCommUpgrade_CheckedChanged(object sender, EventArgs e)
        {
            // The hidden mode radios lock the upgrade button on every change; choosing this mode
            // also sends its command at once when the file exists.
            if (this.rdoCommUpgrade.Checked)
            {
                EnableInterval(false);
                EnableFileBtn(true);

                if (txtFile.Text != "" && File.Exists(txtFile.Text))
                {
                    SendCmd();
                }
            }
            else
            {
                EnableInterval(true);
            }
            btnSendFile.Enabled = false;
        }

        /// <summary>
        /// 选择命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoE2Update_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing EEPROM update enables the interval controls and sends the file length at
            // once when the file exists.
            if (this.rdoE2Update.Checked)
            {
                EnableInterval(true);
                EnableFileBtn(true);
                
                if (txtFile.Text != "" && File.Exists(txtFile.Text))
                {
                    SendCmd();
                }
            }
            else
            {
                EnableInterval(false);
            }
            btnSendFile.Enabled = false;
        }

        /// <summary>
        /// 选择按键规格匹配升级 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rboKeyUpdate_CheckedChanged(object sender, EventArgs e)
        {
            // Key mode only enables file selection; the device's key reply later triggers the
            // start command.
            if (this.rboKeyUpdate.Checked)
            {
                EnableInterval(false);
                EnableFileBtn(true);
            }

            btnSendFile.Enabled = false;          
        }

        /// <summary>
        /// 指令使能
        /// True为使能
        /// </summary>
        /// <param name="rt"></param>
        private void EnableInterval(bool rt)
        {
            // Enables or disables the interval box and its text field together.
            chkSendInterval.Enabled = rt;
            txtSendInterval.Enabled = rt;
        }

        /// <summary>
        /// 发送文件使能
        /// </summary>
        /// <param name="rt"></param>
        private void EnableBtn(bool rt)
        {
            chkSendInterval.Enabled = rt;
            txtSendInterval.Enabled = rt;
        }

        private void EnableFileBtn(bool rt)
        {
            // Enables or disables the Browse button and the file box together.
            btnOpenFile.Enabled = rt;
            txtFile.Enabled = rt;
        }

        /// <summary>
        /// 选择命令指令使能
        /// True为使能
        /// </summary>
        /// <param name="rt"></param>
        private void EnableRboBtn(bool rt)
        {
            // Also switches the file controls, so opening or closing a port enables or disables
            // file selection.
            rboKeyUpdate.Enabled = rt;//按键
            rdoCommUpgrade.Enabled = rt;
            rdoE2Update.Enabled = rt;
            btnOpenFile.Enabled = rt;
            txtFile.Enabled = rt;
        }


        /// <summary>
        /// E2格式化完成后命令指令使能
        /// True为使能
        /// </summary>
        /// <param name="rt"></param>
        private void EnableByE2Format(bool rt)
        {
            btnOpenFile.Enabled = rt;
            rboKeyUpdate.Enabled = rt;
            rdoCommUpgrade.Enabled = rt;
            rdoE2Update.Enabled = rt;
            txtFile.Enabled = rt;
        }


        /// <summary>
        /// 选择命令
        /// </summary>
        private void SendCmd()
        {
            // Sends the command for the checked mode; with no mode checked nothing is sent.
            if (this.rdoCommUpgrade.Checked)
            {
                //升级命令
                WriteTextToCom(Constants.UPGRADE_COMM_SED, false);
            }
            else if (this.rdoE2Update.Checked)
            {
                //读取文件长度                
                
                if (this.txtFile.Text == "" || this.txtFile.Text == "文件名")
                {
                    // The Chinese placeholder is rejected here; the English "File Path"
                    // placeholder fails the File.Exists check below instead.
                    MessageBox.Show(Constants.SELECT_FILE_MSG_ZH);
                    return;
                }
                if (!File.Exists(this.txtFile.Text.Trim()))
                {
                    MessageBox.Show(Constants.FILE_EXISTS_MSG_ZH);
                    return;
                }

                FileStream fs = new FileStream(txtFile.Text.Trim(), FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                long numBytes = fs.Length;
                br.Close();
                fs.Close();

                // Announces the file length, e.g. "E2UPDATE=0,4096" for a 4096-byte file.
                WriteTextToCom("E2UPDATE=0," + numBytes.ToString(), false);
            }
        }

        /// <summary>
        /// 发送间隔选择框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSendInterval_CheckedChanged(object sender, EventArgs e)
        {
            // The interval text field is editable only while the box is checked.
            if (this.chkSendInterval.Checked)
            {
                this.txtSendInterval.Enabled = true;
            }
            else
            {
                this.txtSendInterval.Enabled = false;
            }
            
        }
    }
}
