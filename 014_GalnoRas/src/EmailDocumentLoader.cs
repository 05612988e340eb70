/*
 * Loads an email message for conversion. InitializeDocument detects load options from the document
 * stream, loads the MailMessage from the stream with them, applies a time zone offset when load
 * options were given, and sets UTF-8 as the preferred text encoding. Any failure is reported as a
 * GalnoRasConversionException, and SourceDocumentInfo builds new info on each read.
 */
using System.Collections.Generic;
using System.Text;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Options.Load;

internal sealed class EmailDocumentLoader : EmailDocumentBase<Aspose.Email.MailMessage>, IArchiveDocument
{
    /// <summary>
    /// Without explicit settings, a new ConverterRegistry is passed as the LoadSettings argument of
    /// the three-argument constructor.
    /// </summary>
    internal EmailDocumentLoader(ConvertRequestBuilder request, List<string> tempFiles)
        : this(request, tempFiles, new ConverterRegistry())
    {
    }

    internal EmailDocumentLoader(ConvertRequestBuilder request, List<string> tempFiles, LoadSettings settings)
        : base(request, tempFiles, settings)
    {
    }

    public override void InitializeDocument()
    {
        try
        {
            var emailLoadOptions = DetectLoadOptions(GetDocumentStream());

            document = DocumentLoader2.LoadMailMessage(GetDocumentStream(), emailLoadOptions);
            if (GetLoadOptions() != null)
            {
                // The cast requires the load options to be EmailLoadOptions; any other type
                // throws, and the catch below turns that into the generic initialization error.
                document.TimeZoneOffset = ((EmailLoadOptions)GetLoadOptions()).TimeZoneOffset;
            }

            document.PreferredTextEncoding = Encoding.UTF8;

        }
        catch
        {
            // Every exception from the try block, including a failed cast or a load error, is
            // replaced by this fixed message without its original details.
            throw new GalnoRasConversionException("Invalid initialization of Email Message class.");
        }
    } 

    public override IDocumentInfo SourceDocumentInfo => new EmailDocumentInfo(GetDocument(), GetDocumentStream(),
        GetLoadOptions());
}
