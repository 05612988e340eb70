/*
 * Reads the bytes of an entry whose name comes from an attribute of an element in an XML
 * description, extracting it from a stream through EntryExtractor. ReadAssetBytes first queries
 * for the element without an extension. If nothing matches, it reads an extension attribute from a
 * second element and queries again with it. Only a relative name is used: it is joined to the base
 * path and extracted. An absolute URI, a missing element or a missing entry yields null. The
 * stream is rewound before each extraction, so the method can be called repeatedly on one
 * instance.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class XmlAssetExtractor
{
    private readonly XmlDocument _desc;
    private readonly Stream _stream;
    private readonly string _basePath;
    private readonly EntryExtractor _fileProcessor;

    /// <summary>
    /// Stream and description must be non-null; basePath is not checked here and is only used when
    /// joining relative names.
    /// </summary>
    public XmlAssetExtractor(Stream stream, XmlDocument desc, string basePath)
    {
        ArgumentGuard.ThrowIfNull(stream, nameof(stream));
        ArgumentGuard.ThrowIfNull(desc, nameof(desc));
        this._stream = stream;
        this._desc = desc;
        this._basePath = basePath;
        this._fileProcessor = new EntryExtractor();
    }

    public byte[] ReadAssetBytes()
    {
        XmlNode previewImageEl = GetPreviewImageEl();

        // The second element is consulted only when the first query finds nothing; its attribute
        // supplies the extension to retry with.
        if (previewImageEl == null)
        {
            StringBuilder xPath = new StringBuilder();
            xPath.Append(XmlHelper.JoinPairsUnsplit(new string[]
            {
                StringTable.GetTagName(-510290497),
                StringTable.GetTagName(-510290532),
                StringTable.GetTagName(-510290497),
                StringTable.GetTagName(-510280713)
            }));
            xPath.AppendFormat(StringTable.GetTagName(-510290578),
                StringTable.GetTagName(-510290497),
                StringTable.GetTagName(-510290633),
                StringTable.GetTagName(-510290628));
            XmlNode preferredPreviewImageEl = _desc.DocumentElement.SelectSingleNode(xPath.ToString());

            if (preferredPreviewImageEl != null)
            {
                string preferredExt = XmlHelper.GetXmlAttribute(preferredPreviewImageEl, StringTable.GetTagName(-510290680));

                // An absent or empty attribute leaves previewImageEl null, so the method ends by
                // returning null.
                if (!string.IsNullOrEmpty(preferredExt))
                {
                    previewImageEl = GetPreviewImageEl(preferredExt);
                }
            }
        }

        if (previewImageEl != null)
        {
            string previewFileName = XmlHelper.GetXmlAttribute(previewImageEl, StringTable.GetTagName(-510290662));
            // RelativeOrAbsolute accepts either form; an absolute URI skips the extraction branch
            // and leads to null.
            Uri previewUri = new Uri(previewFileName, UriKind.RelativeOrAbsolute);

            if (!previewUri.IsAbsoluteUri)
            {
                // The name is unescaped before joining, and backslashes are turned into forward
                // slashes. For example, base "a\b" and "c.png" give "a/b/c.png".
                previewFileName = Path.Combine(_basePath, XmlHelper.UnescapeUri(previewFileName)).Replace('\\', '/');

                // Rewound because earlier reads or extractions may have left the position
                // elsewhere.
                _stream.Seek(0, SeekOrigin.Begin);
                // The extracted stream is disposed after its bytes are copied; a null result falls
                // through to the final return null.
                using (MemoryStream previewStream = _fileProcessor.ExtractEntry(_stream, previewFileName, false))
                {
                    if (previewStream != null)
                    {
                        return previewStream.ToArray();
                    }
                }
            }
        }

        return null;
    }

    private XmlNode GetPreviewImageEl()
    {
        return GetPreviewImageEl(null);
    }

    /// <summary>
    /// Builds one XPath from a shared prefix, then appends a fixed condition when ext is null or
    /// empty, or a condition formatted with ext otherwise. Returns the first match under the
    /// document element, or null.
    /// </summary>
    private XmlNode GetPreviewImageEl(string ext)
    {
        StringBuilder xPath = new StringBuilder();
        xPath.Append(XmlHelper.JoinPairsUnsplit(new string[]
        {
            StringTable.GetTagName(-510290497),
            StringTable.GetTagName(-510290532),
            StringTable.GetTagName(-510290497),
            StringTable.GetTagName(-510290713)
        }));
        xPath.AppendFormat(StringTable.GetTagName(-510290704),
            StringTable.GetTagName(-510290497),
            StringTable.GetTagName(-510290771));

        if (string.IsNullOrEmpty(ext))
        {
            xPath.AppendFormat(StringTable.GetTagName(-510290758), StringTable.GetTagName(-510290799));
        }
        else
        {
            xPath.AppendFormat(StringTable.GetTagName(-510290841), ext);
        }

        return _desc.DocumentElement.SelectSingleNode(xPath.ToString());
    }
}
