/*
 * Chooses a document type for an XML request from its load options, checked in a fixed order.
 * Missing XML load options, or no selected mode, give plain text. An XSL-FO factory gives a
 * document typed as PDF. An XSLT factory transforms the XML and loads the result as a web
 * document. UseAsDataSource keeps the raw stream.
 */
using System.Collections.Generic;
using System.IO;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

using GalnoRas.Conversion.Options.Load;
using System.Xml;
using System.Xml.Xsl;

/// <summary>
/// Creates documents for XML files.
/// </summary>
internal sealed class XmlLoaderFactory : ConverterFactoryBase
{
    private XmlLoaderFactory(ConverterSettings settings)
        : base(settings, typeof(StreamDocument))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { WebFileType.Xml };

    public override IDocument CreateConverter(ConvertRequestBuilder request)
    {
        var xmlLoadOptions = request.LoadOptions() as XmlLoadOptions;
        if (xmlLoadOptions == null)
        {
            return new TxtDocumentLoader(request.WithFileType(WordProcessingFileType.Txt).WithLoadOptions(new TxtLoadOptions()));
        }

        // XSL-FO is checked before XSLT, so when both factories are set the XSLT factory is never
        // called.
        if (xmlLoadOptions.XslFoFactory != null)
        {
            return new XslFoDocument(request.WithFileType(PdfFileType.Pdf).WithLoadOptions(xmlLoadOptions));
        }

        if (xmlLoadOptions.XsltFactory != null)
        {
            // The stylesheet stream can be disposed here because TransformXmlToXml has finished
            // loading it before the web document is created.
            using (var xslt = xmlLoadOptions.XsltFactory())
            {
                return new WebDocumentLoader2(
                            ConvertRequestBuilder.FromStream(TransformXmlToXml(request.Stream(), xslt), builder => new WebLoadOptions()),
                            this.GetSettings().FontDirectories);
            }
        }

        if (xmlLoadOptions.UseAsDataSource)
        {
            return new StreamDocument(request.WithLoadOptions(xmlLoadOptions));
        }

        return new TxtDocumentLoader(request.WithFileType(WordProcessingFileType.Txt).WithLoadOptions(new TxtLoadOptions()));
    }

    private static MemoryStream TransformXmlToXml(Stream inputStream, Stream xsltstream)
    {
        XslCompiledTransform xl = new XslCompiledTransform();
        using (var reader = XmlReader.Create(xsltstream))
        {
            xl.Load(reader);
        }

        var output = new MemoryStream();
        StreamWriter writer = new StreamWriter(output);

        using (var reader = XmlReader.Create(inputStream))
        {
            xl.Transform(reader, null, writer);
        }

        // Rewound so the web loader reads the transformed XML from its start.
        output.Position = 0;
        return output;
    }
    
    public static XmlLoaderFactory CreateDefault(ConverterSettings settings)
    {
        return new XmlLoaderFactory(settings);
    }
}
