/*
 * Applies a license by handing a license name or a stream, plus a blacklist resource name, to a
 * new LicenseProvider on each call, and reports the current license state through
 * LicenseValidator. Only the license name or stream is checked for null.
 */
using System;
using System.IO;
using System.Reflection;
using Galnoras.Common;
using Galnoras.Common.Licensing;
using Galnoras.Common.Properties;
using Galnoras.Utils;
using Galnoras.Common.Resources;

namespace Galnoras.Web.UI
{
    public class License
    {
        public void SetLicense(string licenseName, string blackListResourceName)
        {
            if (licenseName == null)
            {
                throw new ArgumentNullException("licenseName");
            }
            var provider = new LicenseProvider();
            // GetCallingAssembly gives the assembly of the code that called SetLicense, not this
            // library's assembly.
            provider.SetLicense(licenseName, Assembly.GetCallingAssembly(), blackListResourceName);
        }

        public void SetLicense(Stream stream, string blackListResourceName)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            var provider = new LicenseProvider();
            provider.SetLicense(stream, blackListResourceName);
        }

        public static int GetStatus()
        {
            return LicenseValidator.GetStatus();
        }
    }
}
