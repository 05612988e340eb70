using System;

/// <summary>
/// Records once per process whether the XML reader settings type can be resolved. Any exception
/// during the lookup counts as not detected.
/// </summary>
internal static class FeatureDetector
{
    private static readonly bool detected;


    static FeatureDetector()
    {
        try
        {
            var type = Type.GetType("System.Xml.XmlReaderSettings");

            detected = type != null;
        }
        catch
        {
            detected = false;
        }
    }


    public static bool IsDetected()
    {
        return detected;
    }
}
