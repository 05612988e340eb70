/// <summary>
/// Decides once, in the static constructor, whether the assembly that contains ILInterpreter is set
/// up for partially trusted callers, and caches the answer for IsPartialTrust.
/// </summary>
internal static class TrustLevelChecker {
    private static readonly bool isPartialTrust;
    static TrustLevelChecker() {
        isPartialTrust = DetectPartialTrust();
    }
    /// <summary>
    /// Runtimes before major version 4 report false. Otherwise the result is true only when the
    /// assembly carries AllowPartiallyTrustedCallersAttribute. An attribute from the security
    /// assembly with the resolved full name, whose resolved property is not SecurityRuleSet.Level2,
    /// forces false. Any exception during reflection also yields false.
    /// </summary>
    private static bool DetectPartialTrust() {
        try {
            if (System.Environment.Version.Major < 4) {
                return false;
            }
            System.Reflection.Assembly assembly = typeof(ILInterpreter).Assembly;
            System.Type attributeType;
            bool allowsPartialTrust;
            System.Reflection.Assembly securityAssembly = typeof(System.Security.SecurityCriticalAttribute).Assembly;
            allowsPartialTrust = false;
            // The loop keeps going after it finds the partial-trust attribute, so a later rule-set
            // attribute can still return false.
            foreach (object attribute in assembly.GetCustomAttributes(false)) {
                if (attribute is System.Security.AllowPartiallyTrustedCallersAttribute) {
                    allowsPartialTrust = true;
                } else {
                    attributeType = attribute.GetType();
                    if ((object)attributeType.Assembly == (object)securityAssembly && StringResolver.Resolve(-1069082518).Equals(attributeType.FullName, System.StringComparison.Ordinal) && (System.Security.SecurityRuleSet)attributeType.GetProperty(StringResolver.Resolve(-1069082619)).GetValue(attribute, null) != System.Security.SecurityRuleSet.Level2) {
                        return false;
                    }
                }
            }
            return allowsPartialTrust;
        } catch {
            return false;
        }
    }
    public static bool IsPartialTrust() {
        return isPartialTrust;
    }
}
