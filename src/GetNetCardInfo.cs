using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Management;
using System.Net;


namespace Braravel.Net
{
    /// <summary>
    /// 系统网卡信息类
    /// </summary>
    public class GetNetCardInfo
    {
        [DllImport("Iphlpapi.dll", EntryPoint = "SendARP")]
        static extern int SendARP(Int32 dest, Int32 host, ref Int64 mac, ref Int32 length);

        [DllImport("Ws2_32.dll", EntryPoint = "inet_addr")]
        static extern Int32 inet_addr(string ip);
        /// <summary>
        /// Resolved once when the class is first used, so a later rename of the machine is not seen
        /// by IPAdd.
        /// </summary>
        private static string strHostName = Dns.GetHostName();   // 取得本机名；     

        /// <summary>
        /// 取得本机局域网IP地址
        /// </summary>
        /// <param name="Eth">该机器有几张网卡，Eth代表第几张网卡</param>
        /// <returns>IP地址</returns>
        public static string IPAdd(int Eth)
        {
            IPHostEntry ipEntry = Dns.GetHostEntry(strHostName);    // 取得本机IP；     
            // Eth indexes the resolved address list, which can hold IPv6 as well as IPv4 entries;
            // an index past its end throws IndexOutOfRangeException.
            return ipEntry.AddressList[Eth].ToString();
        }

        /// <summary>
        /// 获取本地Mac（第一张启用IP的网卡）
        /// </summary>
        /// <param name="Eth">网卡序号（未使用）</param>
        /// <returns>返回Mac地址</returns>
        public static string GetMacAddress(int Eth)
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");

            string MACAddress = "unknown";

            foreach (ManagementObject mo in mc.GetInstances())
            {

                // Only the first adapter with IPEnabled set is used; when none qualifies, the
                // result stays "unknown".
                if ((bool)mo["IPEnabled"])
                {
                    MACAddress = mo.Properties["MACAddress"].Value.ToString();
                    break;
                }
            }

            return MACAddress;
        }

        /// <summary>
        /// 获取IP
        /// </summary>
        /// <param name="RemoteHostName">目标机器名</param>
        /// <returns></returns>
        public static string[] GetRemoteIP(string RemoteHostName)
        {
            // Accepts a host name or a literal address; a name that cannot be resolved throws
            // SocketException.
            IPHostEntry ipHost = Dns.GetHostEntry(RemoteHostName); //获取ip
            IPAddress[] ipAddr = ipHost.AddressList;

            string[] strIPs = new string[ipAddr.Length];

            for (int i = 0; i < ipAddr.Length; i++)
            {
                strIPs[i] = ipAddr[i].ToString();
            }
            return strIPs;
        }


        /// <summary>
        /// 获取一台主机的mac地址
        /// </summary> 
        /// <returns>目标主机的mac地址</returns>
        public static string GetRemoteMac(string LocalIP, string RemoteIP)
        {
            Int32 ldest = inet_addr(RemoteIP); //目的ip
            Int32 lhost = inet_addr(LocalIP);//本地HOSTip 
            Int64 macinfo = new Int64();
            Int32 len = 6;
            // SendARP sends from the interface of LocalIP, writes the hardware address bytes into
            // macinfo, low byte first, and sets len to the count written; a host that does not
            // answer throws Win32Exception with SendARP's error code.
            Int32 res = SendARP(ldest, lhost, ref macinfo, ref len);
            if (res != 0)
            {
                throw new Win32Exception(res);
            }
            // The six bytes in wire order as twelve lower-case hex digits.
            return Convert.ToHexString(BitConverter.GetBytes(macinfo), 0, 6).ToLower(); //低位在前
        }
    }
}
