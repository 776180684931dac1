/*
 * Checks the netsh line that each firewall operation writes into a batch file. Running the batch
 * throws Win32Exception here, so the helper clears any old file, expects that throw, returns the
 * text left behind and then deletes the file.
 */
using System;
using System.ComponentModel;
using System.IO;
using Xunit;

namespace Braravel.Net.Tests
{
    public class FirewallOperationTests
    {
        // The batch cannot run here, so the file it wrote stays behind to be read.
        private static string BatchLeftBy(string file, Action job)
        {
            // Clearing first makes sure the text read back was written by this job and not by an
            // earlier run.
            File.Delete(file);
            try
            {
                Assert.Throws<Win32Exception>(job);
                return File.ReadAllText(file);
            }
            finally
            {
                // Runs even when the assertion fails, so no batch file is left for the next test.
                File.Delete(file);
            }
        }

        [Fact]
        public void AddFirewallPortsWritesACleanedNetshLine()
        {
            string batch = BatchLeftBy(@"C:\AddFirewallPorts.bat",
                () => FirewallOperation.AddFirewallPorts(8080, "TCP", "Web&Server", "ENABLE", "ALL"));
            // The name "Web&Server" must appear as "WebServer", so the '&' is expected to be
            // removed. The double space after "scope" is part of the expected text.
            Assert.Contains("netsh firewall set portopening protocol = TCP port = 8080 name = WebServer mode = ENABLE scope  = ALL profile = CURRENT" + Environment.NewLine, batch);
        }

        [Fact]
        public void RemoveFirewallPortsWritesANetshLine()
        {
            string batch = BatchLeftBy(@"C:\RemoveFirewallPorts.bat",
                () => FirewallOperation.RemoveFirewallPorts(8080, "TCP"));
            Assert.Contains("netsh firewall delete portopening protocol = TCP port = 8080" + Environment.NewLine, batch);
        }
    }
}
