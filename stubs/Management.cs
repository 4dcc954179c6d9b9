// Stand-in for WMI (System.Management), compiled in only off Windows, where Mono's
// System.Management throws NotImplementedException for every query. It holds only what
// CyvoToPair.Utils.SerialPortManager calls, and answers a Win32_PnPEntity query with one entity
// per port from SerialPort.GetPortNames(), named as Windows names a serial port.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;

namespace System.Management
{
    internal class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            string[] words = queryString.Split(' ');
            string className = words[words.Length - 1];
            if (!className.Equals("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("Not supported by the WMI stand-in: " + queryString);
            }
            List<ManagementBaseObject> entities = new List<ManagementBaseObject>();
            foreach (string port in SerialPort.GetPortNames())
            {
                entities.Add(new ManagementBaseObject("Communications Port (" + port + ")"));
            }
            return new ManagementObjectCollection(entities);
        }

        public void Dispose()
        {
        }
    }

    internal class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    internal class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal ManagementBaseObject(string name)
        {
            properties["Name"] = name;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }
}
