/*
 * Manages Windows Firewall exceptions in two ways. Programs are added to or removed from the
 * current profile through the HNetCfg COM objects. Ports are opened or closed by writing a
 * one-line netsh batch file to a fixed path on C:, running it without a window, waiting for it to
 * exit and then deleting it. Every string argument placed in a batch command first goes through
 * CleanArg.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NetFwTypeLib;
using System.IO;
using System.Diagnostics;

namespace Braravel.Net
{
    /// <summary>
    /// 防火墙操作类
    /// </summary>
    public class FirewallOperation
    {
        /// <summary>
        /// Builds an enabled authorized-application entry for the executable at AppPath, shown as
        /// AppName, and adds it to the current profile once all its fields are set.
        /// </summary>
        public static void AddFirewallApps(string AppName, string AppPath)
        {
            INetFwMgr firewallMgr = (INetFwMgr)Activator.CreateInstance(
                            Type.GetTypeFromProgID("HNetCfg.FwMgr"));
            INetFwAuthorizedApplication fireWallApp = (INetFwAuthorizedApplication)Activator.CreateInstance(
              Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication"));
            fireWallApp.Name = AppName;
            fireWallApp.ProcessImageFileName = AppPath;
            fireWallApp.Enabled = true;
            firewallMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(fireWallApp);
        }

        /// <summary>
        /// Entries are removed by executable path, because the AuthorizedApplications collection
        /// removes by image file name rather than by display name.
        /// </summary>
        public static void RemoveFirewallApps(string AppPath)
        {
            INetFwMgr firewallMgr = (INetFwMgr)Activator.CreateInstance(
                            Type.GetTypeFromProgID("HNetCfg.FwMgr"));
            firewallMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Remove(AppPath);
        }

        public static void AddFirewallPorts(double PortNum, string PortProtocol, string PortName, string Mode, string PortRange)
        {
            StringBuilder strBatCon = new StringBuilder();
            strBatCon.AppendLine("@echo off");
            // For example, protocol "TCP", port 8080, name "Web", mode "ENABLE" and scope "ALL"
            // produce "netsh firewall set portopening protocol = TCP port = 8080 name = Web mode =
            // ENABLE scope  = ALL profile = CURRENT".
            strBatCon.AppendLine("netsh firewall set portopening protocol = " + CleanArg(PortProtocol) + " port = " + PortNum + " name = " + CleanArg(PortName) + " mode = " + CleanArg(Mode) + " scope  = " + CleanArg(PortRange) + " profile = CURRENT");
            strBatCon.Append(":END");
            Stream batFile = new FileStream(@"C:\AddFirewallPorts.bat", FileMode.OpenOrCreate);
            using (StreamWriter write = new StreamWriter(batFile))
            {
                write.Write(strBatCon.ToString());
                write.Close();
                batFile.Dispose();
                batFile.Close();
            }

            using Process batProcess = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo(@"C:\AddFirewallPorts.bat");
            // Turning shell execution off lets CreateNoWindow take effect, so the batch file runs
            // without a visible console.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            batProcess.StartInfo = startInfo;
            batProcess.Start();
            // The loop polls until the batch process ends, so the file is not deleted while netsh
            // is still running from it.
            while (!batProcess.HasExited)
            {

            }
            File.Delete(@"C:\AddFirewallPorts.bat");
        }

        public static void RemoveFirewallPorts(double PortNum, string PortProtocol)
        {
            StringBuilder strBatCon = new StringBuilder();
            strBatCon.AppendLine("@echo off");
            // Only the protocol passes through CleanArg, since the port is numeric and is
            // formatted by string concatenation.
            strBatCon.AppendLine("netsh firewall delete portopening protocol = " + CleanArg(PortProtocol) + " port = " + PortNum);
            strBatCon.Append(":END");
            Stream batFile = new FileStream(@"C:\RemoveFirewallPorts.bat", FileMode.OpenOrCreate);
            using (StreamWriter write = new StreamWriter(batFile))
            {
                write.Write(strBatCon.ToString());
                write.Close();
                batFile.Dispose();
                batFile.Close();
            }

            using Process batProcess = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo(@"C:\RemoveFirewallPorts.bat");
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            batProcess.StartInfo = startInfo;
            batProcess.Start();
            while (!batProcess.HasExited)
            {

            }
            File.Delete(@"C:\RemoveFirewallPorts.bat");
        }

        /// <summary>
        /// 去掉批处理中的特殊字符
        /// </summary>
        private static string CleanArg(string value)
        {
            // A null argument comes back as null, and string concatenation then puts nothing in
            // its place.
            if (value == null)
            {
                return value;
            }
            StringBuilder clean = new StringBuilder();
            foreach (char ch in value)
            {
                // Characters in the list (ampersand, pipe, angle brackets, caret, percent, double
                // quote, carriage return and line feed) are dropped, so "Web&Test" becomes
                // "WebTest".
                if ("&|<>^%\"\r\n".IndexOf(ch) < 0)
                {
                    clean.Append(ch);
                }
            }
            return clean.ToString();
        }
    }
}
