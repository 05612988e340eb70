using System;
using System.Security;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GalnoRas.Merger
{
    static class TrustChecker {
        private static readonly bool s_hasPartialTrustAssembly;
        static TrustChecker() {
            s_hasPartialTrustAssembly = ComputeHaveAssemblySettings();
        }
       
        private static bool ComputeHaveAssemblySettings() {
            bool result;
            try {
                if (System.Environment.Version.Major < 4) {
                    return false;
                }
                Assembly currentAssembly = typeof(TrustAnchor).Assembly;
                Type securityAttribType;
                Assembly securityAssembly = typeof(System.Security.SecurityCriticalAttribute).Assembly;
                bool haveAllowPartiallyTrustedCallers = false;
                foreach (object attrib in currentAssembly.GetCustomAttributes(false)) {
                    if (attrib is System.Security.AllowPartiallyTrustedCallersAttribute) {
                        haveAllowPartiallyTrustedCallers = true;
                    }
                    else {
                        securityAttribType = attrib.GetType();
                        if (securityAttribType.Assembly == securityAssembly &&
                            "System.Security.SecurityTransparentAttribute".Equals(securityAttribType.FullName,
                                StringComparison.Ordinal)) {
                            SecurityRuleSet rset = (SecurityRuleSet)securityAttribType.GetProperty(
                                "Value").GetValue(attrib, null);
                            if (rset != SecurityRuleSet.Level1) {
                                return false;
                            }
                        }
                    }
                }
                result = haveAllowPartiallyTrustedCallers;
            }
            catch {
                result = false;
            }
            return result;
        }
        public static bool IsPartiallyTrusted() {
            return TrustChecker.s_hasPartialTrustAssembly;
        }
    }
}
