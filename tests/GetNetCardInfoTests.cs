/*
 * Tests GetNetCardInfo against the live machine on Linux. It compares results with the DNS entry
 * for this host and with the interfaces under /sys/class/net. Remote lookups are tested through a
 * veth pair with one end in a network namespace. Shell runs the ip commands that build and remove
 * that setup.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Braravel.Net.Tests
{
    public class GetNetCardInfoTests
    {
        [Fact]
        public void IPAddIndexesThisHostsAddresses()
        {
            IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            Assert.Contains(GetNetCardInfo.IPAdd(0), addresses.Select(a => a.ToString()));
            // The array length is one past the last valid index, so this call must throw.
            Assert.Throws<IndexOutOfRangeException>(() => GetNetCardInfo.IPAdd(addresses.Length));
        }

        [Fact]
        public void GetMacAddressIsAnInterfacesAddress()
        {
            string mac = GetNetCardInfo.GetMacAddress(0);
            string[] known = Directory.GetDirectories("/sys/class/net")
                .Select(d => File.ReadAllText(Path.Combine(d, "address")).Trim().ToUpper()).ToArray();
            Assert.Contains(mac, known);
            // Rules out an all-zero address, such as the one the loopback interface reports.
            Assert.NotEqual("00:00:00:00:00:00", mac);
        }

        [Fact]
        public void GetRemoteIPResolvesOrThrows()
        {
            Assert.Contains("127.0.0.1", GetNetCardInfo.GetRemoteIP("localhost"));
            // The .invalid name never resolves, so this call must throw SocketException.
            Assert.Throws<SocketException>(() => GetNetCardInfo.GetRemoteIP("no-such-host.invalid"));
        }

        [Fact]
        public void GetRemoteMacOfATestHost()
        {
            Shell("ip netns add brnet-test && ip link add brnet-v0 type veth peer name brnet-v1"
                + " && ip link set brnet-v1 netns brnet-test && ip addr add 198.51.100.1/24 dev brnet-v0"
                + " && ip link set brnet-v0 up && ip -n brnet-test link set brnet-v1 address 02:00:5e:10:00:01"
                + " && ip -n brnet-test addr add 198.51.100.2/24 dev brnet-v1 && ip -n brnet-test link set brnet-v1 up");
            try
            {
                // The fixed MAC 02:00:5e:10:00:01 is expected back as twelve lowercase hex digits
                // without separators.
                Assert.Equal("02005e100001", GetNetCardInfo.GetRemoteMac("198.51.100.1", "198.51.100.2"));
                Assert.Throws<Win32Exception>(() => GetNetCardInfo.GetRemoteMac("198.51.100.1", "198.51.100.3"));
            }
            finally
            {
                // Deleting the namespace also removes the veth pair, so the second delete may
                // fail. Its error is hidden, and "true" keeps the exit code at 0.
                Shell("ip netns del brnet-test; ip link del brnet-v0 2>/dev/null; true");
            }
        }

        private static void Shell(string script)
        {
            using Process sh = Process.Start("sh", new[] { "-c", script });
            sh.WaitForExit();
            // Any failing step in an && chain stops the script with a nonzero code, so the test
            // fails there.
            Assert.Equal(0, sh.ExitCode);
        }
    }
}
