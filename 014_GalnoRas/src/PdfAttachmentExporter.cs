/*
 * Loads PDF documents with an optional password and exposes them as an archive whose entries come
 * from an attachment iterator. Load turns the library's invalid-password error into a
 * password-required or an incorrect-password error, depending on whether a password was supplied.
 * HasOpenPassword checks the load stream once and caches the answer.
 */
using System.Collections.Generic;

using DraneZo.Facades;

using GalnoRas.Conversion.Contracts;

/// <summary>
/// Pdf document.
/// </summary>
internal sealed partial class PdfAttachmentExporter : PdfSourceDocument, IDocumentLoader2, IArchiveDocument
{
    private bool? openPasswordCache;

    internal PdfAttachmentExporter(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }

    internal PdfAttachmentExporter(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }

    /// <inheritdoc/>
    public override void Load()
    {
        var loadOptions = (GalnoRas.Conversion.Options.Load.PdfLoadOptions)this.LoadOptions;

        try
        {
            // initialize FontSubstitution at first, before loading the document
            FontSubstitution.ApplyToPdfRepository(loadOptions);

            // An empty password is passed as null, the same as no password.
            this.document = DocumentLoader2.LoadPdf(this.LoadStream, string.IsNullOrEmpty(loadOptions.Password) ? null : loadOptions.Password);
        }
        catch (DraneZo.InvalidPasswordException)
        {
            // With no password given, the file is reported as needing one. With a wrong password
            // given, the incorrect-password error is raised instead.
            if (string.IsNullOrEmpty(loadOptions.Password))
            {
                throw new GalnoRas.Conversion.Exceptions.PasswordRequiredException(GalnoRas.Conversion.FileTypes.PdfFileType.Pdf);
            }

            throw new GalnoRas.Conversion.Exceptions.IncorrectPasswordException();
        }
    }

    /// <inheritdoc/>
    public bool HasOpenPassword()
    {
        if (this.openPasswordCache.HasValue)
        {
            return this.openPasswordCache.Value;
        }

        // Only the first call inspects the stream; later calls return the cached value.
        var fileInfo = new PdfFileInfo(this.LoadStream);
        this.openPasswordCache = fileInfo.HasOpenPassword;
        return this.openPasswordCache.Value;
    }

    /// <inheritdoc/>
    public override IDocumentInfo GetDocumentInfo()
    {
        return new PdfDocumentInfo(this.GetDocument(), this.Document, this.Document);
    }

    /// <inheritdoc/>
    public IEnumerable<ArchiveEntry2> GetPages()
    {
        return new PdfAttachmentIterator(-2) { owner = this };
    }
}
