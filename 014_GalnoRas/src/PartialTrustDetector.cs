/// <summary>
/// Works out once, in the static constructor, whether this assembly is set up for partially trusted
/// callers, and caches the answer. The result is true only when three things hold: the runtime
/// major version is at least 4, the assembly carries AllowPartiallyTrustedCallersAttribute, and no
/// matching security attribute fails the byte check below. Any exception during the check yields
/// false.
/// </summary>
internal static class PartialTrustDetector
{
    private static readonly bool partialTrust;

    static PartialTrustDetector()
    {
        partialTrust = DetectPartialTrust();
    }

    private static bool DetectPartialTrust()
    {
        try
        {
            // Runtimes with major version below 4 always report false.
            if (System.Environment.Version.Major < 4)
            {
                return false;
            }

            System.Reflection.Assembly assembly = typeof(HandlerTable).Assembly;
            object[] customAttributes = assembly.GetCustomAttributes(inherit: false);
            System.Reflection.Assembly securityAssembly = typeof(System.Security.SecurityCriticalAttribute).Assembly;
            bool allowsPartialTrust = false;
            foreach (object attribute in customAttributes)
            {
                if (attribute is System.Security.AllowPartiallyTrustedCallersAttribute)
                {
                    allowsPartialTrust = true;
                    continue;
                }
                System.Type type = attribute.GetType();
                // This looks for an attribute defined in the same assembly as
                // SecurityCriticalAttribute whose full name equals the resource string. If its
                // named property, read as a byte, is not 2, the scan ends with false at once, even
                // if APTCA was already seen.
                if (type.Assembly == securityAssembly && ResourceStrings.GetString(1061110616).Equals(type.FullName, System.StringComparison.Ordinal) && (byte)type.GetProperty(ResourceStrings.GetString(1061110639)).GetValue(attribute, null) != 2)
                {
                    return false;
                }
            }
            return allowsPartialTrust;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the value cached at type initialization; later calls never re-check.
    /// </summary>
    internal static bool IsPartialTrust()
    {
        return partialTrust;
    }
}
