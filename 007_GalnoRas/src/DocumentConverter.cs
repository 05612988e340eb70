/*
 * Converts mail messages and HTML into DOC streams, and later converts an edited document back to
 * the source format. ConvertMailToDocument and ConvertDocumentStream record the source format in
 * static state, and the mail path also keeps the loaded message. ConvertCurrent reads that state
 * to pick the reverse conversion, and ConvertToMail copies headers from the kept message. The
 * state is static and holds one conversion, so a forward conversion must come before the matching
 * ConvertCurrent, with no other conversion in between.
 */
using System.IO;

using Document = ZenbeMex.Document;
using LoadOptions = ZenbeMex.LoadOptions;
using MhtFormatOptions = Aspose.Email.MhtFormatOptions;
using SaveOptions = ZenbeMex.Saving.SaveOptions;
using LoadFormat = ZenbeMex.LoadFormat;
using MailMessage = Aspose.Email.MailMessage;
using MailLoadOptions = Aspose.Email.LoadOptions;
using EmlLoadOptions = Aspose.Email.EmlLoadOptions;
using SaveFormat = ZenbeMex.SaveFormat;
using DocSaveOptions = ZenbeMex.Saving.DocSaveOptions;



using MhtSaveOptions = Aspose.Email.MhtSaveOptions;

internal static class DocumentConverter
{
    /// <summary>
    /// Set only by ConvertMailToDocument. ConvertToMail dereferences it, so a mail-format
    /// ConvertCurrent needs an earlier mail load.
    /// </summary>
    private static MailMessage lastMessage;
    private static DocumentFormat lastFormat;

    /// <summary>
    /// Mail formats go through MHTML to DOC, and HTML and HTML5 go straight to DOC. Any other
    /// format returns the same input stream untouched.
    /// </summary>
    public static Stream ConvertByFormat(Stream inputStream, DocumentFormat sourceFormat)
    {
        if (sourceFormat == DocumentFormat.Eml || sourceFormat == DocumentFormat.Msg ||
            sourceFormat == DocumentFormat.Emlx)
        {
            return DocumentConverter.ConvertMailToDocument(inputStream, sourceFormat);
        }
        if (sourceFormat == DocumentFormat.Html || sourceFormat == DocumentFormat.Html5)
        {
            return DocumentConverter.ConvertDocumentStream(inputStream, sourceFormat);
        }
        return inputStream;
    }

    /// <summary>
    /// The reverse of ConvertByFormat, chosen by lastFormat rather than by a parameter. HTML
    /// formats go back to HTML, and mail formats go through MHTML back to a message.
    /// </summary>
    public static Stream ConvertCurrent(Stream inputStream)
    {
        var
        sourceFormat = DocumentConverter.lastFormat;
        if (sourceFormat == DocumentFormat.Html || sourceFormat == DocumentFormat.Html5)
        {
            return DocumentConverter.ConvertToHtml(inputStream);
        }
        if (sourceFormat == DocumentFormat.Eml)
        {
            return DocumentConverter.ConvertToMail(inputStream, new EmlLoadOptions());
        }
        if (sourceFormat == DocumentFormat.Msg || sourceFormat == DocumentFormat.Emlx)
        {
            return DocumentConverter.ConvertToMail(inputStream, null);
        }
        return inputStream;
    }

    private static Stream ConvertToHtml(Stream inputStream)
    {
        var
        document = new
         Document(inputStream);
        var
        stream = new
         MemoryStream();
        document.Save(stream, SaveFormat.Html);
        return stream;
    }

    private static Stream ConvertToMail(Stream inputStream, MailLoadOptions loadOptions)
    {
        var
        document = new
         Document(inputStream);
        var
        memoryStream1 = new
         MemoryStream();
        document.Save(memoryStream1, SaveFormat.Mhtml);
        // Rewind so MailMessage.Load reads the MHTML from its first byte.
        memoryStream1.Position = 0L;
        var
        mailMessage = MailMessage.Load(memoryStream1, loadOptions);
        // Subject, From and To come from the message kept by ConvertMailToDocument, not from the
        // converted content.
        mailMessage.Subject = DocumentConverter.lastMessage.Subject;
        mailMessage.From = DocumentConverter.lastMessage.From;
        mailMessage.To = DocumentConverter.lastMessage.To;
        Stream memoryStream2 = new
         MemoryStream();
        mailMessage.Save(memoryStream2);
        return memoryStream2;
    }

    public static Stream ConvertMailToDocument(Stream inputStream, DocumentFormat sourceFormat)
    {
        DocumentConverter.lastFormat = sourceFormat;
        // Kept so that ConvertToMail can restore this message's headers later.
        DocumentConverter.lastMessage = MailMessage.Load(inputStream);
        var
        mhtSaveOptions = new
         MhtSaveOptions();
        mhtSaveOptions.MailMessageSaveType =
            Aspose.Email.MailMessageSaveType.MHtmlFormat;
        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.None;
        var
        memoryStream1 = new
         MemoryStream();
        DocumentConverter.lastMessage.Save(memoryStream1, mhtSaveOptions);
        // Rewind before the document reads the MHTML just written.
        memoryStream1.Position = 0L;
        var
        loadOptions = new
         LoadOptions();
        loadOptions.LoadFormat = LoadFormat.Mhtml;
        var
        document = new
         Document(memoryStream1, loadOptions);
        var
        docSaveOptions = new
         DocSaveOptions();
        var
        memoryStream2 = new
         MemoryStream();
        document.Save(memoryStream2, docSaveOptions);
        return memoryStream2;
    }

    public static Stream ConvertDocumentStream(Stream inputStream, DocumentFormat sourceFormat)
    {
        DocumentConverter.lastFormat = sourceFormat;
        var document =
            new ZenbeMex.Document(inputStream);
        var
        memoryStream = new
         MemoryStream();
        document.Save(memoryStream, SaveFormat.Doc);
        return memoryStream;
    }
}
