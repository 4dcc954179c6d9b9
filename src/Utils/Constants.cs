/*
 * Holds the serial command strings, the English and Chinese interface text and the small lookup
 * helpers the tool relies on; every member is static. getSetCmd and getConnectionCmd build
 * outgoing command strings from private prefixes, and SerialportComm sends getConnectionCmd's
 * result when probing a port. getMsgText and getHistoryEType pick text in two steps, first by
 * language and then by item key. getDevType, getDevName, getLangName and getLangId translate short
 * codes into labels or back, and each returns an empty string when nothing matches.
 */
using System;

namespace FenneLia.Utils
{
    public class Constants
    {
        //Condition
        public const string COMMKEY = "valnolio";
        private static string PRECOMM = "$$VALNOLIO";
        public const int BAUDRATE = 115200;
        private static string PASSWD = "123456";
        /// <summary>
        /// Same prefix that SerialportComm.checkReceiver searches for as a literal to find where a
        /// device reply starts.
        /// </summary>
        public const string PREBACK = "$$001";

        //  return msg response
        public const string SUCC = "$$001006,02,,1";
        public const string FAIL = "$$001006,02,,0";

        //Settting db value
        private static string RESULT_MSG_EN = "Setting success";
        private static string RESULT_ERR_EN = "Setting failed";
        private static string RESULT_PORTOPEN_EN = "Port already open";

        //Status bar text
        private static string STATUS_PORTOPEN_EN = "Port";
        private static string STATUS_PORTCLOSE_EN = "Closed";
        private static string STATUS_PORTCONN_EN = "Please connect the serial cable";
        private static string STATUS_PRODUCT_EN = "Model";
        private static string STATUS_VERSION_EN = "Version";
        private static string STATUS_WORKING_EN = "Status";
        private static string TITLE_HIS_DATETIME_EN = "Datetime";
        private static string TITLE_HIS_EVENT_EN = "Event";
        private static string TITLE_HIS_ZONENR_EN = "Zone number";


        //Settting db value
        private static string RESULT_MSG_ZH = "设置成功";
        private static string RESULT_ERR_ZH = "设置失败";
        private static string RESULT_PORTOPEN_ZH = "端口已经打开";

        //Status bar text
        private static string STATUS_PORTOPEN_ZH = "端口";
        private static string STATUS_PORTCLOSE_ZH = "端口已经关闭";
        private static string STATUS_PORTCONN_ZH = "请插入连接线";
        private static string STATUS_PRODUCT_ZH = "型号";
        private static string STATUS_VERSION_ZH = "版本号";
        private static string STATUS_WORKING_ZH = "状态";
        private static string TITLE_HIS_DATETIME_ZH = "时间";
        private static string TITLE_HIS_EVENT_ZH = "事件类型";
        private static string TITLE_HIS_ZONENR_ZH = "防区号";

        //Form alert value
        private static string PORT_ERR_EN = "Please select the serial port";
        private static string PORT_ERR_ZH = "请选择通讯端口";
        private static string SMS_REMOTECONTROL_ERR_EN = "Please select Remote ID";
        private static string SMS_REMOTECONTROL_ERR_ZH = "请选择遥控器编号";
        private static string PARAMETERS_SET_EN = "Please set the parameters";
        private static string PARAMETERS_SET_ZH = "请选择需要设置的参数";
        private static string FUNCTION_SET_EN = "Please set the functions";
        private static string FUNCTION_SET_ZH = "请选择需要设置的功能点";

        // history type
        private static string ITEM_HISTORY_ALARM_EN = "Host alarm";
        private static string ITEM_HISTORY_WIRELESSALARM_EN = "Wireless alarm";
        private static string ITEM_HISTORY_WIREALARM_EN = "Wire alarm";
        private static string ITEM_HISTORY_ARM_EN = "Arm";
        private static string ITEM_HISTORY_HOMEARM_EN = "Home arm";
        private static string ITEM_HISTORY_DISARM_EN = "Disarm";

        private static string ITEM_HISTORY_ALARM_ZH = "主机报警";
        private static string ITEM_HISTORY_WIRELESSALARM_ZH = "无线报警";
        private static string ITEM_HISTORY_WIREALARM_ZH = "有线报警";
        private static string ITEM_HISTORY_ARM_ZH = "布防";
        private static string ITEM_HISTORY_HOMEARM_ZH = "在家布防";
        private static string ITEM_HISTORY_DISARM_ZH = "撤防";

        //升级方式
        //升级密钥发送
        public static string UPGRADE_KEY_REC = "MCU update apply for Local!";

        //升级准备完成
        public static string UPGRADE_READY_REC = "MCU Update Ready!";
        public static string UPGRADE_COMM_SED = "MCU Update Program!";

        //升级方式
        //升级开始命令
        public static string GET_VER = "$$SYSTEM INFO?";
        public static string UPGRADE_START_SED = "OK";

        //系统完成启动
        public static string ROOT_READY_REC = "System Ready!";

        //格式化命令
        public static string EEPROM_FORMAT_CMD = "E2FROMAT=ALL";

       
        //打开端口
        public static string OPEN_PORT_MSG_ZH = "请打开端口";

        //升级 提示
        public static string SELECT_FILE_MSG_ZH = "Please select the upgrade file(*.bin)";

        //文件存在性检查    
        public static string FILE_EXISTS_MSG_ZH = "Please select the upgrade file(*.bin)";

        //文件格式确认
        public static string FILE_ERROR_MSG_EN = "The file you chose is incorrect.(*.bin)";


        //格式化提示
        public static string FORMAT_CONFRIM_MSG_ZH = "是否确认进行固件升级?";

        //初始化提示
        public static string FORMAT_STATUS_MSG_ZH = "正在进行格式化...";               

       
        /// <summary>
        /// Builds a settings command from the private prefix, two commas, the stored password, a
        /// '#' and then cmd unchanged, so for cmd "X" the result ends in "#X"; a null cmd
        /// concatenates as empty.
        /// </summary>
        public static string getSetCmd(string cmd)
        {
            return PRECOMM+",,"+PASSWD + "#" + cmd;
        }

        /// <summary>
        /// Builds the probe command that SerialportComm.setDevicePortByResponse sends: PRECONN,
        /// then a length field, then a body carrying the local clock in the form
        /// ,1,,yyyy/MM/dd,HH:mm:ss+00, where "+00" is a fixed literal and is not taken from the
        /// machine's time zone.
        /// </summary>
        public static string getConnectionCmd()
        {
            string res = PRECONN;
            string cmdStr = "";
            // The local time is read once, so all six fields come from the same instant.
            DateTime dt = DateTime.Now;
            string year = dt.Year.ToString();
            string month = dt.Month.ToString();
            // Each part below is padded to two digits, so month 7 becomes "07" and minute 5
            // becomes "05"; the year is used as it is.
            if (month.Length < 2)
            {
                month = "0" + month;
            }
            string day = dt.Day.ToString();
            if (day.Length < 2)
            {
                day = "0" + day;
            }
            // DateTime.Hour runs from 0 to 23, so the time is on a 24-hour clock.
            string hour = dt.Hour.ToString();
            if (hour.Length < 2)
            {
                hour = "0" + hour;
            }
            string minute = dt.Minute.ToString();
            if (minute.Length < 2)
            {
                minute = "0" + minute;
            }
            string second = dt.Second.ToString();
            if (second.Length < 2)
            {
                second = "0" + second;
            }

            // With a four-digit year the body is always 26 characters long: ",1,," (4) plus the
            // date (10), a comma (1), the time (8) and "+00" (3).
            cmdStr = ",1,," + year + "/" + month + "/" + day + "," + hour + ":" + minute + ":" + second + "+00";

            // Prefixing "0" to the length gives "026" for the 26-character body, so the full
            // command is "$110" + "026" + body.
            string cmdLng = "0" + cmdStr.Length.ToString();
            res = res + cmdLng + cmdStr;
            return res;
        }

        //设置
        public const string PRECONN = "$110";


        /// <summary>
        /// Returns interface text for an item key such as "set", "porterr" or "hiszone"; keys are
        /// case-sensitive, and an unknown key returns "" in either language.
        /// </summary>
        public static string getMsgText(string lng, string item){

            string result = "";
            // Only the exact value "en-GB" selects English; any other value, including null or
            // "en-US", falls to the Chinese default branch.
            switch (lng)
            {
                case "en-GB":
                    switch (item)
                    {
                        case "set":
                            result = RESULT_MSG_EN;
                            break;
                        case "porterr":
                            result = PORT_ERR_EN;
                            break;
                        case "error":
                            result = RESULT_ERR_EN;
                            break;
                        case "portopen":
                            result = RESULT_PORTOPEN_EN;
                            break;
                        case "stopen":
                            result = STATUS_PORTOPEN_EN;
                            break;
                        case "stclose":
                            result = STATUS_PORTCLOSE_EN;
                            break;
                        case "stconn":
                            result = STATUS_PORTCONN_EN;
                            break;
                        case "product":
                            result = STATUS_PRODUCT_EN;
                            break;
                        case "version":
                            result = STATUS_VERSION_EN;
                            break;
                        case "working":
                            result = STATUS_WORKING_EN;
                            break;
                        case "hisdate":
                            result = TITLE_HIS_DATETIME_EN;
                            break;
                        case "hisevent":
                            result = TITLE_HIS_EVENT_EN;
                            break;
                        case "hiszone":
                            result = TITLE_HIS_ZONENR_EN;
                            break;
                        case "smsrtctrl":
                            result = SMS_REMOTECONTROL_ERR_EN;
                            break;
                        case "paramsetting":
                            result = PARAMETERS_SET_EN;
                            break;
                        case "funcsetting":
                            result = FUNCTION_SET_EN;
                            break;
                    }
                    break;
                default:
                    switch (item)
                    {
                        case "set":
                            result = RESULT_MSG_ZH;
                            break;
                        case "porterr":
                            result = PORT_ERR_ZH;
                            break;
                        case "error":
                            result = RESULT_ERR_ZH;
                            break;
                        case "portopen":
                            result = RESULT_PORTOPEN_ZH;
                            break;
                        case "stopen":
                            result = STATUS_PORTOPEN_ZH;
                            break;
                        case "stclose":
                            result = STATUS_PORTCLOSE_ZH;
                            break;
                        case "stconn":
                            result = STATUS_PORTCONN_ZH;
                            break;
                        case "product":
                            result = STATUS_PRODUCT_ZH;
                            break;
                        case "version":
                            result = STATUS_VERSION_ZH;
                            break;
                        case "working":
                            result = STATUS_WORKING_ZH;
                            break;
                        case "hisdate":
                            result = TITLE_HIS_DATETIME_ZH;
                            break;
                        case "hisevent":
                            result = TITLE_HIS_EVENT_ZH;
                            break;
                        case "hiszone":
                            result = TITLE_HIS_ZONENR_ZH;
                            break;
                        case "smsrtctrl":
                            result = SMS_REMOTECONTROL_ERR_ZH;
                            break;
                        case "paramsetting":
                            result = PARAMETERS_SET_ZH;
                            break;
                        case "funcsetting":
                            result = FUNCTION_SET_ZH;
                            break;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps a history event key (alarm, wirelessalarm, wirealarm, arm, homearm, disarm) to its
        /// label under the same language rule as getMsgText; ("en-GB", "homearm") gives "Home arm",
        /// and ("zh-CN", "homearm") gives the Chinese label. Other keys give "".
        /// </summary>
        public static string getHistoryEType(string lng, string item)
        {
            string result = "";
            switch (lng)
            {
                case "en-GB":
                    switch (item)
                    {
                        case "alarm":
                            result = ITEM_HISTORY_ALARM_EN;
                            break;
                        case "wirelessalarm":
                            result = ITEM_HISTORY_WIRELESSALARM_EN;
                            break;
                        case "wirealarm":
                            result = ITEM_HISTORY_WIREALARM_EN;
                            break;
                        case "arm":
                            result = ITEM_HISTORY_ARM_EN;
                            break;
                        case "homearm":
                            result = ITEM_HISTORY_HOMEARM_EN;
                            break;
                        case "disarm":
                            result = ITEM_HISTORY_DISARM_EN;
                            break;
                    }
                    break;
                default:
                    switch (item)
                    {
                        case "alarm":
                            result = ITEM_HISTORY_ALARM_ZH;
                            break;
                        case "wirelessalarm":
                            result = ITEM_HISTORY_WIRELESSALARM_ZH;
                            break;
                        case "wirealarm":
                            result = ITEM_HISTORY_WIREALARM_ZH;
                            break;
                        case "arm":
                            result = ITEM_HISTORY_ARM_ZH;
                            break;
                        case "homearm":
                            result = ITEM_HISTORY_HOMEARM_ZH;
                            break;
                        case "disarm":
                            result = ITEM_HISTORY_DISARM_ZH;
                            break;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Sorts a device id by its second character: '8', '4', '2' or '1' give "2", which
        /// getDevName labels as a remote control, and any other character gives "1", labelled as a
        /// detector. For example, "A8B2C3" gives "2" and "A3B2C3" gives "1"; ids shorter than six
        /// characters return "", and a null id throws.
        /// </summary>
        public static string getDevType(string id)
        {            
            if(id.Length < 6){
                return "";
            }

            // Substring(1, 1) takes only the character at index 1, which the length check
            // guarantees is present; the other characters play no part in the type.
            string devHh = id.Substring(1, 1);
            string dType = "1";
            if (devHh == "8" || devHh == "4" || devHh == "2" || devHh == "1")
            {
                dType = "2";
            }
            return dType;
        }
                
        /// <summary>
        /// Turns a type code from "1" to "5" into a Chinese device label. getDevType produces only
        /// "1", "2" or "", and an unlisted code, including "", returns "". Matching is on whole
        /// strings, so "01" does not match "1".
        /// </summary>
        public static string getDevName(string dType)
        {
            string devType = "";
            switch (dType)
            {
                case "1":
                    devType = "探头";
                    break;
                case "2":
                    devType = "遥控器";
                    break;
                case "3":
                    devType = "摄像头";
                    break;
                case "4":
                    devType = "只能开关";
                    break;
                case "5":
                    devType = "无线喇叭";
                    break;
            }
            return devType;
        }

        /// <summary>
        /// Returns a language's native name for the two-digit ids "01" to "07"; a single-digit id
        /// such as "1", or any other value, returns "".
        /// </summary>
        public static string getLangName(string idx)
        {
            string name = "";
            switch (idx)
            {
                case "01":
                    name = "English";
                    break;
                case "02":
                    name = "中文";
                    break;
                case "03":
                    name = "русский";
                    break;
                case "04":
                    name = "Français";
                    break;
                case "05":
                    name = "Español";
                    break;
                case "06":
                    name = "Deutsch";
                    break;
                case "07":
                    name = "Čeština";
                    break;
            }
            return name;
        }

        /// <summary>
        /// Reverse lookup keyed by the Chinese name of a language, not by the names getLangName
        /// returns, so only "中文" round-trips between the two methods. It covers ids "01" to "11"
        /// and returns "" for any other name.
        /// </summary>
        public static string getLangId(string langName)
        {
            string id = "";
            switch (langName)
            {
                case "英文":
                    id = "01";
                    break;
                case "中文":
                    id = "02";
                    break;
                case "俄文":
                    id = "03";
                    break;
                case "法文":
                    id = "04";
                    break;
                case "西班牙文":
                    id = "05";
                    break;
                case "德文":
                    id = "06";
                    break;
                case "捷克文":
                    id = "07";
                    break;
                case "意大利文":
                    id = "08";
                    break;
                case "葡萄牙文":
                    id = "09";
                    break;
                case "泰语":
                    id = "10";
                    break;
                case "瑞典语":
                    id = "11";
                    break;
            }
            return id;
        }
    }

}
