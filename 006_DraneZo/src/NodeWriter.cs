/*
 * Rebuilds a properties entry for a FileTree. WriteSection sorts the existing entries by title:
 * some titles are dropped, titles recognised as document properties are keyed by extension, and
 * all others, untitled ones included, are keyed by source path, with later duplicates replacing
 * earlier ones. It then adds a new ContentFile and writes an XML document into its stream: the
 * document properties, two fixed properties, then the extended ones.
 */
using System.Collections.Generic;

internal static class NodeWriter
{
    public static void WriteSection(FileTree doc, bool hasImagesToDelete)
    {
        LookupTable3<string> docInfo = new LookupTable3<string>();
        LookupTable3<string> extinfo = new LookupTable3<string>();
        foreach (ContentFile info in doc.GetEntries())
        {
            string val = info.GetTitle();
            if (val != null)
            {
                // Skips entries whose title equals the decoded string that is later written as the
                // first fixed property's value.
                if (IsIgnored(val))
                    continue;

                if (IsDocumentProperty(val))
                {
                    if (docInfo.ContainsKey(info.GetExtension()))
                        docInfo[info.GetExtension()] = info.GetTitle();
                    else
                        docInfo.Add(info.GetExtension(), info.GetTitle());
                    continue;
                }
            }

            // Entries with a null title land here too, stored with a null value.
            if (extinfo.ContainsKey(info.GetSourcePath()))
                extinfo[info.GetSourcePath()] = info.GetTitle();
            else
                extinfo.Add(info.GetSourcePath(), info.GetTitle());
        }

        ContentFile doc_info = new ContentFile(StringDecoder2.GetString(1580713638), string.Empty);
        // The new entry is added to the tree before writing, and the writer fills its content
        // stream.
        doc.GetEntries().ctmv(doc_info);
        XmlDocumentWriter2 outStream = new XmlDocumentWriter2(doc_info.GetContentStream(), hasImagesToDelete);
        outStream.WriteDocumentStart(StringDecoder2.GetString(1580712267));
        outStream.WriteAttribute(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580712275));
        foreach (KeyValuePair<string, string> kvp in docInfo)
        {
            WriteProperty(kvp.Key, kvp.Value, outStream);
        }
        WriteProperty(StringDecoder2.GetString(1580712236), StringDecoder2.GetString(1580713530), outStream);
        WriteProperty(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580712251), outStream);
        foreach (KeyValuePair<string, string> kvp1 in extinfo)
        {
            WriteExtendedProperty(kvp1.Key, kvp1.Value, outStream);
        }
        outStream.EndDocument();
    }

    private static bool IsIgnored(string val)
    {
        // The length test is a cheap filter before the full string comparison.
        return val.Length == 56 && val == StringDecoder2.GetString(1580713530);
    }

    private static bool IsDocumentProperty(string val)
    {
        // Switching on length and then on one character only narrows the candidates; each branch
        // still requires exact equality with a decoded string.
        switch (val.Length)
        {
            case 9:
                switch (val[6])
                {
                    case 'b':
                        return val == StringDecoder2.GetString(1580723888);
                    case 'g':
                        return val == StringDecoder2.GetString(1580723872);
                    case 'p':
                        return val == StringDecoder2.GetString(1580723841);
                }
                return false;
            case 10:
                return val == StringDecoder2.GetString(1580723857);
            case 11:
                switch (val[8])
                {
                    case 'e':
                        return val == StringDecoder2.GetString(1580713873);
                    case 'p':
                        return val == StringDecoder2.GetString(1580713869);
                    case 'w':
                        return val == StringDecoder2.GetString(1580713955);
                }
                return false;
            case 60:
                return val == StringDecoder2.GetString(1580717905);
        }
        return false;
    }

    private static void WriteProperty(string key, string val, XmlDocumentWriter2 outStream)
    {
        outStream.StartElement(StringDecoder2.GetString(1580712385));
        outStream.WriteAttribute(StringDecoder2.GetString(1580712407), key);
        outStream.WriteAttribute(StringDecoder2.GetString(1580712423), val);
        outStream.EndElement();
    }

    /// <summary>
    /// Same shape as WriteProperty but with a different element name and key attribute name; the
    /// value attribute name is shared.
    /// </summary>
    private static void WriteExtendedProperty(string key, string val, XmlDocumentWriter2 outStream)
    {
        outStream.StartElement(StringDecoder2.GetString(1580712433));
        outStream.WriteAttribute(StringDecoder2.GetString(1580712326), key);
        outStream.WriteAttribute(StringDecoder2.GetString(1580712423), val);
        outStream.EndElement();
    }
}
