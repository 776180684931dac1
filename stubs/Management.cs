// Stand-in for System.Management (WMI), which only works on Windows: only what
// GetNetCardInfo.GetMacAddress calls, answered from this machine's network interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementClass
    {
        public ManagementClass(string path)
        {
            if (path != "Win32_NetworkAdapterConfiguration")
            {
                throw new ArgumentException("Not found: " + path);
            }
        }

        /// <summary>
        /// One instance per network interface; WMI lists no loopback adapter.
        /// </summary>
        public IEnumerable<ManagementObject> GetInstances()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                ManagementObject mo = new ManagementObject();
                mo.Properties["IPEnabled"] = new PropertyData { Value = nic.GetIPProperties().UnicastAddresses.Count > 0 };
                mo.Properties["MACAddress"] = new PropertyData { Value = string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))) };
                yield return mo;
            }
        }
    }

    public class ManagementObject
    {
        public Dictionary<string, PropertyData> Properties { get; } = new Dictionary<string, PropertyData>();

        public object this[string name] => Properties[name].Value;
    }

    public class PropertyData
    {
        public object Value { get; set; }
    }
}
