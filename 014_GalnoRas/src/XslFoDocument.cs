/*
 * Loads an XSL-FO source into a DraneZo document. Load asks the XmlLoadOptions factory for the
 * XSL-FO stream, builds XslFoLoadOptions from it, and loads this document's own stream with those
 * options. DocumentInfo wraps the loaded document together with its file type and generator.
 */
using DraneZo;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using System.IO;

internal sealed class XslFoDocument : PdfSourceDocument
{
    /// <summary>
    /// Without explicit settings, a new ConverterRegistry serves as the LoadSettings.
    /// </summary>
    internal XslFoDocument(ConvertRequestBuilder request)
      : this(request, (LoadSettings)new ConverterRegistry()) { }

    internal XslFoDocument(ConvertRequestBuilder request, LoadSettings settings)
      : base(request, settings) { }

    public override void Load()
    {
        System.IO.Stream xslFoStream;
        try
        {
            // Any failure here, including LoadOptions not being XmlLoadOptions or the factory
            // throwing, is reported as FileTypeNotSupportedException.
            xslFoStream = ((GalnoRas.Conversion.Options.Load.XmlLoadOptions)this.LoadOptions).XslFoFactory();
        }
        catch
        {
            throw new FileTypeNotSupportedException(ResourceStrings.GetString(1061121712));
        }
        // The XSL-FO stream is disposed in the finally block, whether loading succeeds or throws.
        try
        {
            // The factory may return a stream that has already been read, so it is rewound before
            // DraneZo uses it.
            xslFoStream.Seek(0L, SeekOrigin.Begin);
            XslFoLoadOptions options = new XslFoLoadOptions(xslFoStream);
            this.document = DocumentLoader2.LoadCadWithOptions(this.Stream, (DraneZo.LoadOptions)options);
        }
        finally
        {
            ((System.IO.Stream)xslFoStream).Dispose();
        }
    }

    public override IDocumentInfo DocumentInfo
    {
        get
        {
            // A new info object is created on each read of the property.
            return (IDocumentInfo)new XslFoDocumentInfo(this.GetDocument(), this.FileType, this.Generator);
        }
    }
}
