/*
 * Reads and writes XMP metadata held on a host's AcroForm. EmbedXmpMetadata attaches a new
 * dictionary stamped with the local time. ReadXmpValue flattens a property to one
 * invariant-culture string. WriteXmpElement sets a property, round-trips the metadata through XML
 * to replace that property's element with a nested element holding the value, and installs the
 * result as a new dictionary.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo;

internal static class XmpMetadataHelper
{
    public static readonly Encoding Utf8 = Encoding.UTF8;

    public static void EmbedXmpMetadata(IAnnotationHost host, PdfFormat format)
    {
        var xmpMetadata = new XmpDictionary(DateTime.Now, format);
        var codeStream = new MemoryStream();
        xmpMetadata.SaveSchema(codeStream, 0);
        host.AcroForm().SetMetadata(xmpMetadata, true);
        codeStream.Dispose();
    }

    public static string ReadXmpValue(XmpDictionary self, string propertyName)
    {
        // A missing property gives null while an empty array gives an empty string, so callers can
        // tell the two cases apart.
        if (self[propertyName] == null)
        {
            return null;
        }

        if (self[propertyName].IsArray)
        {
            // Only the first item of an array is returned.
            XmpValue[] xmpValues = self[propertyName].ToArray();
            if (xmpValues != null && xmpValues.Length > 0)
            {
                return xmpValues[0].ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }

        return self[propertyName].ToString(CultureInfo.InvariantCulture);
    }

    public static void WriteXmpElement(string propertyValue, Document document, IAnnotationHost page)
    {
        byte[] exampleBytes = null;

        if (page == null)
        {
            // When no page is given, the document catalog's annotation host gets the metadata.
            page = document.rawDocument.GetCatalog().GetAnnotationHost();
        }

        string namespaceUri = page.AcroForm().GetMetadata().FindNamespace(StringDecoder2.GetString(1581220798));
        if (string.IsNullOrEmpty(namespaceUri))
        {
            page.AcroForm().GetMetadata().RegisterNamespace(StringDecoder2.GetString(1581220798), StringDecoder2.GetString(1581220784));
            namespaceUri = page.AcroForm().GetMetadata().FindNamespace(StringDecoder2.GetString(1581220798));
        }

        if (string.IsNullOrEmpty(page.AcroForm().GetMetadata().FindNamespace(StringDecoder2.GetString(1580714192))))
        {
            page.AcroForm().GetMetadata().RegisterNamespace(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580714233));
            page.AcroForm().GetMetadata().FindNamespace(StringDecoder2.GetString(1580714192));
        }

        page.AcroForm().GetMetadata().Remove(StringDecoder2.GetString(1580465516));
        // Removing before adding leaves the property with exactly one value, whether or not it
        // existed before.
        page.AcroForm().GetMetadata().Add(StringDecoder2.GetString(1580465516), new XmpValue(propertyValue, true));

        using (var stream = new MemoryStream())
        {
            page.AcroForm().GetMetadata().SaveToStream(stream, StringDecoder2.GetString(1580665988));
            exampleBytes = CommonHelpers.ReadAllBytesFromStart(stream);
            stream.Dispose();

            var matXml = Utf8.GetString(exampleBytes);
            // Keeps the text from the first '<' at index 2 or later, then cuts at the last '<'.
            // For example, "<?x?><r/><?y?>" becomes "<r/><?y?>" and then "<r/>", leaving a single
            // root element for LoadXml.
            matXml = matXml.Substring(matXml.IndexOf('<', 2));
            matXml = matXml.Substring(0, matXml.LastIndexOf('<'));
            var doc = new SafeXmlDocument();
            doc.LoadXml(matXml);

            var newPtgNode = doc.CreateNode(XmlNodeType.Element, StringDecoder2.GetString(1580247437),
                namespaceUri);
            var newPtgInstance = doc.CreateNode(XmlNodeType.Element, StringDecoder2.GetString(1580247427),
                namespaceUri);
            var attr = doc.CreateAttribute(StringDecoder2.GetString(1580670569));
            attr.Value = StringDecoder2.GetString(1581114657);
            newPtgInstance.Attributes.Append(attr);
            newPtgInstance.InnerText = propertyValue;

            newPtgNode.AppendChild(newPtgInstance);

            // RemoveAll clears the first matching element's children and attributes. If no element
            // with this name exists, [0] is null and the call throws.
            doc.GetElementsByTagName(StringDecoder2.GetString(1580465516))[0].RemoveAll();
            doc.GetElementsByTagName(StringDecoder2.GetString(1580465516))[0].AppendChild(newPtgNode);

            // The edited XML becomes a new dictionary that replaces the form's metadata as a
            // whole.
            page.AcroForm().ReplaceMetadata(new XmpDictionary(doc));
        }
    }

    public static void SetTitle(string value, IAnnotationHost page)
    {
        // The factory builds the metadata object for the given page, and the title is set on it.
        IMetadata info = PdfObjectFactory.CreateFileSpecification(page);
        info.SetTitle(value);
    }
}
