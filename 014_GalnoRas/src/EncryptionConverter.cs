/*
 * Applies or removes password protection on a document in place, choosing a handler by the
 * document's file category. ConvertDocument looks up the category from the extension, forces SVG
 * and XPS into category 2, and runs the handler registered for that category, if there is one. It
 * always returns the same source object. Each handler reads the password from its own options type
 * and does nothing when the options are of another type.
 */
using System.Collections.Generic;
using System.Threading;
using GalnoRas.Conversion.Options.Convert;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed class EncryptionConverter : ConversionHandler, IDocumentProcessor
{
    /// <summary>
    /// The keys are category numbers from FileCategoryMap: 4 goes to the spreadsheet handler, 2 to
    /// PDF and 3 to presentation. Any other category has no handler, and the document passes
    /// through unchanged.
    /// </summary>
    private readonly IDictionary<int, ConvertOptionsAction> encryptionHandlers = new Dictionary<int, ConvertOptionsAction>();

    public EncryptionConverter()
    {
        encryptionHandlers.Add(4, new ConvertOptionsAction(EncryptSpreadsheet));
        encryptionHandlers.Add(2, new ConvertOptionsAction(EncryptPdf));
        encryptionHandlers.Add(3, new ConvertOptionsAction(EncryptPresentation));
    }

    private void EncryptSpreadsheet(IDocument a, ConvertOptions b)
    {
        SpreadsheetConvertOptions c = b as SpreadsheetConvertOptions;
        if (c == null)
        {
            return;
        }

        // With no password the workbook is left as loaded, unlike the PDF and presentation
        // handlers, which strip existing encryption.
        if (string.IsNullOrEmpty(c.Password))
        {
            return;
        }

        WorksheetTransformerBase d = (WorksheetTransformerBase)a;
        d.GetDocument().SetEncryptionOptions(Aspose.Cells.EncryptionType.XOR, 40);
        d.GetDocument().SetEncryptionOptions(Aspose.Cells.EncryptionType.StrongCryptographicProvider, 128);
        d.GetDocument().Settings.Password = c.Password;
    }

    private void EncryptPdf(IDocument a, ConvertOptions b)
    {
        PdfConvertOptions c = b as PdfConvertOptions;
        if (c == null)
        {
            return;
        }

        DraneZo.Document d = ((PdfSourceDocument)a).GetDocument();
        // An empty password means unprotected output, so an encrypted input is decrypted rather
        // than passed through.
        if (string.IsNullOrEmpty(c.Password))
        {
            if (d.IsEncrypted)
            {
                d.Decrypt();
            }

            return;
        }

        d.Encrypt(c.Password, null, default(DraneZo.Permissions), DraneZo.CryptoAlgorithm.AESx256, false);
    }

    private void EncryptPresentation(IDocument a, ConvertOptions b)
    {
        PresentationConvertOptions c = b as PresentationConvertOptions;
        if (c == null)
        {
            return;
        }

        Aspose.Slides.Presentation d = ((ProtectedPresentationLoader)a).GetDocument();
        if (string.IsNullOrEmpty(c.Password))
        {
            if (d.ProtectionManager.IsEncrypted)
            {
                d.ProtectionManager.RemoveEncryption();
            }

            return;
        }

        d.ProtectionManager.Encrypt(c.Password);
    }

    public IDocument ConvertDocument(IDocument source, ConvertOptions conversionOptions, CancellationToken token = default(CancellationToken))
    {
        FileCategoryMap x = new FileCategoryMap();
        int y = x.GetCategory(source.GetFileType().Extension);
        // SVG and XPS sources go to the PDF handler, which casts the source to PdfSourceDocument.
        if (source.GetFileType() == FileTypes.PageDescriptionLanguageFileType.Svg || source.GetFileType() == FileTypes.PageDescriptionLanguageFileType.Xps)
        {
            y = 2;
        }

        if (encryptionHandlers.ContainsKey(y))
        {
            encryptionHandlers[y](source, conversionOptions);
        }

        return source;
    }

    private delegate void ConvertOptionsAction(IDocument document, ConvertOptions options);
}
