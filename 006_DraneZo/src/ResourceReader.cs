/*
 * Reads three embedded manifest resources of the executing assembly, each by a fixed name, and
 * returns each one's whole text. If a name is not found, GetManifestResourceStream returns null
 * and the StreamReader constructor throws ArgumentNullException.
 */
using System.IO;
using System.Reflection;

internal static class ResourceReader
{
    internal static string ReadFirstResource()
    {
        using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(StringDecoder2.GetString(1580447029))))
        {
            return reader.ReadToEnd();
        }
    }

    internal static string ReadSecondResource()
    {
        using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(StringDecoder2.GetString(1580447220))))
        {
            return reader.ReadToEnd();
        }
    }

    internal static string ReadThirdResource()
    {
        using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(StringDecoder2.GetString(1580447139))))
        {
            return reader.ReadToEnd();
        }
    }
}
