/*
 * Static helpers that load and inspect XML documents and format name/value pairs into one line of
 * text. The two pair formatters share one builder and differ only in whether the trailing
 * separator is kept.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

internal static class XmlHelper
{
    /// <summary>
    /// Loads an XmlDocument from a stream.
    /// </summary>
    /// <param name="memoryStream">Memory stream</param>
    public static XmlDocument ReadXmlDocument(Stream memoryStream)
    {
        ArgumentGuard.ThrowIfNull(memoryStream, nameof(memoryStream));

        // Loading always starts at position 0, so the stream must support seeking and any earlier
        // reads are ignored.
        memoryStream.Seek(0, SeekOrigin.Begin);
        var xmlDoc = new XmlDocument {XmlResolver = null};

        xmlDoc.Load(memoryStream);

        return xmlDoc;
    }

    public static string GetXmlAttribute(XmlNode node, string name)
    {
        ArgumentGuard.ThrowIfNull(node, nameof(node));

        if (node.Attributes != null)
        {
            var attr = node.Attributes[name];
            if (attr != null)
            {
                return attr.Value;
            }
        }

        return null;
    }

    private static StringBuilder GetCsv(string[] args)
    {
        var sb = new StringBuilder();
        // Arguments alternate name and value. For {"a","1","b","2"} the builder holds a: "1", b:
        // "2", with a trailing comma and space. An odd length fails on the last args[i + 1].
        for (int i = 0; i < args.Length; i += 2)
        {
            sb.AppendFormat("{0}: \"{1}\", ", args[i], args[i + 1]);
        }

        return sb;
    }

    public static string JoinPairs(string[] args)
    {
        // The trailing separator of the output is dropped.
        var sb = GetCsv(args);
        return sb.Length >= 2 ? sb.Remove(sb.Length - 2, 2).ToString() : sb.ToString();
    }

    public static string JoinPairsUnsplit(string[] args)
    {
        return GetCsv(args).ToString();
    }

    public static void SetXmlEncoding(XmlDocument document, string fileEncoding)
    {
        // If the document has no leading declaration, it is left unchanged.
        if (document.FirstChild is XmlDeclaration)
        {
            ((XmlDeclaration) document.FirstChild).Encoding = fileEncoding;
        }
    }

    public static string UnescapeUri(string value)
    {
        return Uri.UnescapeDataString(value);
    }
}
