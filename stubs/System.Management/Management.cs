// Stand-in for the framework's System.Management (WMI), which Mono does not implement; this build
// compiles it in place of that assembly. It holds only what the Port list uses: the class
// Win32_PnPEntity lists this machine's serial ports, each with a Name ending in "(COMn)" and its
// port as DeviceID. On Windows n is the port's own number; elsewhere the device files go by
// COM1, COM2, ... as QuaretiaUSBCOM.CommunicationPort opens them.
using System.Collections;
using QuaretiaUSBCOM;

namespace System.Management
{
    public class ManagementClass
    {
        readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            if (path != "Win32_PnPEntity")
                throw new NotSupportedException("Only Win32_PnPEntity is listed here.");
            ManagementObjectCollection instances = new ManagementObjectCollection();
            string[] devices = CommunicationPort.SerialDevices();
            for (int i = 0; i < devices.Length; i++)
            {
                string com = CommunicationPort.ComNameOf(devices, i);
                string name = com == devices[i] ? "Serial Port (" + com + ")" : "Serial Port " + devices[i] + " (" + com + ")";
                instances.items.Add(new ManagementObject(name, devices[i]));
            }
            return instances;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        internal readonly ArrayList items = new ArrayList();

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        readonly Hashtable properties = new Hashtable();

        internal ManagementObject(string name, string deviceID)
        {
            properties["Name"] = name;
            properties["DeviceID"] = deviceID;
        }

        public object GetPropertyValue(string propertyName)
        {
            if (!properties.ContainsKey(propertyName))
                throw new ArgumentException("Not found: " + propertyName);
            return properties[propertyName];
        }
    }
}
