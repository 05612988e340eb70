/*
 * Applies a metered license either from an XML key file or from two key strings passed directly.
 */
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using GalnoRas.Conversion;

[DebuggerNonUserCode]
internal static class MeteredLicenseLoader
{
    public static void ApplyMeteredKeyFile(string a)
    {
        if (!File.Exists(a))
        {
            throw new FileNotFoundException(ResourceStrings.GetString(1061099733), a);
        }

        // Any failure while reading the XML or applying the keys surfaces as InvalidDataException.
        // Missing elements become empty strings instead of failing.
        try
        {
            XDocument b = XDocument.Load(a);
            string c = b.Root?.Element(ResourceStrings.GetString(1061099720))?.Value ?? string.Empty;
            string d = b.Root?.Element(ResourceStrings.GetString(1061099768))?.Value ?? string.Empty;
            ApplyMeteredKey(c, d);
        }
        catch
        {
            throw new InvalidDataException(ResourceStrings.GetString(1061099755));
        }
    }

    public static void ApplyMeteredKey(string a, string b)
    {
        Metered c = new Metered();
        c.SetMeteredKey(a, b);
    }
}
