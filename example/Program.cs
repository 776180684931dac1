/*
 * Prints this machine's name, first address and MAC, then resolves each host named on the command
 * line and prints one line per address. The first local address is kept and used as the source for
 * every remote MAC lookup. Only IPv4 addresses get that lookup.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;

namespace Braravel.Net.Example
{
    /// <summary>
    /// Prints this machine's name, address and MAC, then each HOST's addresses (with the MAC of each IPv4 one).
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine(GetHostName.HostName());
            // Kept in a variable because it is the source address for every GetRemoteMac call
            // below.
            string localIP = GetNetCardInfo.IPAdd(0);
            Console.WriteLine(localIP);
            Console.WriteLine(GetNetCardInfo.GetMacAddress(0));
            foreach (string host in args)
            {
                foreach (string ip in GetNetCardInfo.GetRemoteIP(host))
                {
                    string line = host + " " + ip;
                    // Only IPv4 addresses get a MAC lookup, so an IPv6 line shows just the host
                    // and address.
                    if (IPAddress.Parse(ip).AddressFamily == AddressFamily.InterNetwork)
                    {
                        try
                        {
                            line += " " + GetNetCardInfo.GetRemoteMac(localIP, ip);
                        }
                        catch (Win32Exception e)
                        {
                            // The error is caught per address, so one failed lookup still prints
                            // its line and the loop goes on.
                            line += " no ARP answer (error " + e.NativeErrorCode + ")";
                        }
                    }
                    Console.WriteLine(line);
                }
            }
        }
    }
}
