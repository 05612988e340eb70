/*
 * Checks once, at type initialization, whether XmlReaderSettings from System.Xml can be loaded,
 * and caches the answer.
 */
using System;

internal static class FeatureDetector
{
    private static readonly bool detected;


    static FeatureDetector()
    {
        try
        {
            var type = Type.GetType("System.Xml.XmlReaderSettings, System.Xml, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");

            detected = type != null;
        }
        catch
        {
            // Any load error counts as not detected.
            detected = false;
        }
    }


    public static bool IsDetected()
    {
        return detected;
    }
}
