using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// HTTP server configuration of the machine (URL reservations and SSL certificate bindings of
    /// the web service), done through the system's "netsh http" tool.
    /// </summary>
    public static class HttpApi
    {
        private static string Netsh(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("netsh", "http " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("netsh http {0} failed: {1}{2}", arguments, output, error));
                }
                return output;
            }
        }

        /// <summary>
        /// Reserved URL prefixes with their access control (SDDL).
        /// </summary>
        public static Dictionary<string, string> QueryHttpNamespaceAcls()
        {
            Dictionary<string, string> acls = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string url = null;
            foreach (string rawLine in Netsh("show urlacl").Split('\n'))
            {
                string line = rawLine.Trim();
                Match m = Regex.Match(line, @"^Reserved URL\s*:\s*(\S+)", RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    url = m.Groups[1].Value;
                    acls[url] = string.Empty;
                    continue;
                }
                m = Regex.Match(line, @"^SDDL\s*:\s*(\S+)", RegexOptions.IgnoreCase);
                if (m.Success && url != null)
                {
                    acls[url] = m.Groups[1].Value;
                }
            }
            return acls;
        }

        public static void RemoveReservation(string urlPrefix)
        {
            Netsh(string.Format("delete urlacl url={0}", urlPrefix));
        }

        /// <summary>
        /// Reserves the prefix for the account (replacing an existing reservation).
        /// </summary>
        public static void ModifyReservation(string urlPrefix, System.Security.Principal.NTAccount account, bool removeFirst)
        {
            if (removeFirst)
            {
                try { RemoveReservation(urlPrefix); } catch (InvalidOperationException) { }
            }
            Netsh(string.Format("add urlacl url={0} user=\"{1}\"", urlPrefix, account));
        }

        /// <summary>
        /// Binds the certificate with the thumbprint to the address and port.
        /// </summary>
        public static void BindCertificate(string ipAddress, int port, string certificateHash)
        {
            Netsh(string.Format("add sslcert ipport={0}:{1} certhash={2} appid={{{3}}}", ipAddress, port, certificateHash, Guid.NewGuid()));
        }

        /// <summary>
        /// Keeps only the hexadecimal digits of a thumbprint copied from the certificate dialog,
        /// which adds spaces and invisible marks.
        /// </summary>
        public static string RemoveNonPrintableCharacters(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (Uri.IsHexDigit(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
