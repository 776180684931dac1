/*
 * Returns the local computer's host name by calling Dns.GetHostName.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;

namespace Braravel.Net
{
    /// <summary>
    /// 获取计算机名
    /// </summary>
    public class GetHostName
    {
        /// <summary>
        /// SendARP resolves a destination IPv4 address to a hardware address, writing the bytes
        /// into mac and their count into length.
        /// </summary>
        [DllImport("Iphlpapi.dll", EntryPoint = "SendARP")]
        static extern int SendARP(Int32 dest, Int32 host, ref Int64 mac, ref Int32 length);

        [DllImport("Ws2_32.dll", EntryPoint = "inet_addr")]
        static extern Int32 inet_addr(string ip);

        /// <summary>
        /// 获取计算机名称
        /// </summary>
        /// <returns></returns>
        public static string HostName()
        {
            return Dns.GetHostName();
        }
    }
}
