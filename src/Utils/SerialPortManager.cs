using System.Collections.Generic;
using System.Management;

namespace CyvoToPair.Utils
{
    /// <summary>
    /// Reads hardware names through WMI.
    /// </summary>
    public class SerialPortManager
    {
        public enum HardwareEnum
        {
            Win32_PnPEntity
        }

        /// <summary>
        /// Runs "select * from hardType" and returns the propKey values of the serial ports only,
        /// such as "USB-SERIAL CH340 (COM8)". Returns null when the query fails.
        /// </summary>
        public static string[] MulGetHardwareInfo(HardwareEnum hardType, string propKey)
        {
            List<string> strs = new List<string>();
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + hardType))
                {
                    foreach (ManagementBaseObject hardInfo in searcher.Get())
                    {
                        object value = hardInfo[propKey];
                        if (value != null && value.ToString().Contains("(COM"))
                        {
                            strs.Add(value.ToString());
                        }
                    }
                }
                return strs.ToArray();
            }
            catch
            {
                return null;
            }
        }
    }
}
