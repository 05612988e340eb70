/*
 * Decides once, in the static constructor, whether the assembly holding DelegateCache allows
 * partially trusted callers. The answer is cached for IsPartialTrustSupported.
 */
using System;
using System.Reflection;
using System.Security;

internal static class TrustLevelChecker {
    private static readonly bool isPartialTrustSupported;
    static TrustLevelChecker() {
        isPartialTrustSupported = CheckPartialTrust();
    }
    private static bool CheckPartialTrust() {
        try {
            // Runtimes with a major version below 4 report false.
            if (System.Environment.Version.Major < 4) {
                return false;
            }
            System.Reflection.Assembly ownAssembly = typeof(DelegateCache).Assembly;
            System.Type attributeType;
            bool allowsPartialTrust;
            System.Reflection.Assembly securityAssembly = typeof(System.Security.SecurityCriticalAttribute).Assembly;
            allowsPartialTrust = false;
            // The partial-trust attribute sets the candidate result. One attribute type from the
            // security assembly, matched by full name, returns false at once when its property
            // value is not 2.
            foreach (object attribute in ownAssembly.GetCustomAttributes(false)) {
                if (attribute is System.Security.AllowPartiallyTrustedCallersAttribute) {
                    allowsPartialTrust = true;
                } else {
                    attributeType = attribute.GetType();
                    if (attributeType.Assembly == securityAssembly && StringTable2.fmp(1901584127).Equals(attributeType.FullName, System.StringComparison.Ordinal) && (byte)attributeType.GetProperty(StringTable2.fmp(1901584010)).GetValue(attribute, null) != 2) {
                        return false;
                    }
                }
            }
            return allowsPartialTrust;
        } catch {
            return false;
        }
    }
    public static bool IsPartialTrustSupported() {
        return isPartialTrustSupported;
    }
}
