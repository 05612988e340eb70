/*
 * Loads an email container stream into a new HtmlCssDocument. Load detects the stream's format
 * with Aspose.Email's FileFormatUtil, rewinds the stream, and picks a GetResources overload by the
 * static type of the load options it builds. Single-message formats go through MailMessage.Load,
 * Mbox through a reader loop, and Pst/Ost through a recursive walk of folders. Every path first
 * builds the target document with GetResources(FileFormatType), then commits each message through
 * MailMessageLoader into the document's sheets against the LineBreak that method prepended.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Email;
using Aspose.Email.Tools;
using GalnoRas.Editor;
using GalnoRas.Editor.HtmlCss.Resources.Textual;
using GalnoRas.Editor.Options;

internal static class MailMessageLoader2
{
    /// <summary>
    /// Built once; this single StyleBlock instance is added to every stylesheet that
    /// AddEmailStyleSheet creates.
    /// </summary>
    private static readonly StyleBlock mailStyleBlock = new StyleBlock(SelectorGroup.FromSimple(new LiteralValue(StringResolver.Resolve(-1069087498))), new DeclarationCollection(TextDecoration.Default));

    internal static HtmlCssDocument Load(Stream documentStream, EmailEditOptions options)
    {
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options), "Null 'EmailEditOptions'.");
        }

        FileFormatInfo fileFormatInfo = FileFormatUtil.DetectFileFormat(documentStream);
        // Detection reads from the stream, so Position is reset to 0 before a loader reads it; the
        // stream must therefore be seekable.
        documentStream.Position = 0;
        FileFormatType fileFormatType = fileFormatInfo.FileFormatType;
        switch (fileFormatType)
        {
            // The Eml, Msg, Emlx, Mhtml and Tnef cases each build their own options type and go to
            // the single-message overload.
            case FileFormatType.Eml:
                return GetResources(documentStream, new Aspose.Email.EmlLoadOptions(), options.MailMessageOutput, fileFormatInfo.FileFormatType);
            case FileFormatType.Msg:
                return GetResources(documentStream, new Aspose.Email.MsgLoadOptions(), options.MailMessageOutput, fileFormatInfo.FileFormatType);
            case FileFormatType.Emlx:
                return GetResources(documentStream, new Aspose.Email.EmlxLoadOptions(), options.MailMessageOutput, fileFormatInfo.FileFormatType);
            case FileFormatType.Vcf:
            case FileFormatType.ICalendar:
                // Vcf and ICalendar are recognised but rejected.
                throw new NotImplementedException("Loading MailMessage from Vcf or ICalendar formats is not implemented.");
            case FileFormatType.Mbox:
                Aspose.Email.Storage.Mbox.MboxLoadOptions mboxLoadOpt = new Aspose.Email.Storage.Mbox.MboxLoadOptions();
                // LeaveOpen keeps the caller's stream open when the Mbox reader is disposed,
                // leaving the caller as its owner.
                mboxLoadOpt.LeaveOpen = true;
                return GetResources(documentStream, mboxLoadOpt, options.MailMessageOutput, fileFormatInfo.FileFormatType);
            case FileFormatType.Mhtml:
                return GetResources(documentStream, new Aspose.Email.MhtmlLoadOptions(), options.MailMessageOutput, fileFormatInfo.FileFormatType);
            case FileFormatType.Pst:
            case FileFormatType.Ost:
            case FileFormatType.PersonalStorage:
                Aspose.Email.Storage.Pst.PersonalStorageLoadOptions options1 = new Aspose.Email.Storage.Pst.PersonalStorageLoadOptions();
                // Pst, Ost and PersonalStorage share one path; LeaveStreamOpen likewise leaves the
                // stream for the caller to close.
                options1.LeaveStreamOpen = true;
                return GetResources(documentStream, options1, options.MailMessageOutput, fileFormatInfo.FileFormatType);
            case FileFormatType.Tnef:
                return GetResources(documentStream, new Aspose.Email.TnefLoadOptions(), options.MailMessageOutput, fileFormatInfo.FileFormatType);
            default:
                // Any other detected format throws InvalidFormatException naming that format.
                throw new InvalidFormatException(string.Format("Format {0} is not supported.", fileFormatInfo.FileFormatType.ToString()));
        }
    }

    /// <summary>
    /// The document is built before the message is loaded, and the LineBreak that
    /// GetResources(FileFormatType) prepended is read back as the style factory's first element
    /// child so the commit targets it.
    /// </summary>
    private static HtmlCssDocument GetResources(Stream fStream, LoadOptions fOptions, MailMessageOutput fOutput, FileFormatType fType)
    {
        if ((object)fOptions == null)
        {
            throw new ArgumentNullException(nameof(fOptions), "Null 'EmailLoadOptions' object.");
        }

        HiddenInstanceFinder.SendMessage(fOptions, LicenseLoader2.IsLicensed(), DefaultFormat.GetInstance2().CopyrightNotice());
        HtmlCssDocument document = GetResources(fType);
        LineBreak lineBreak = document.GetStyleFactory().FirstElementChild() as LineBreak;
        using (MailMessage mMessage = MailMessage.Load(fStream, fOptions))
        {
            // An encrypted message stops the whole load with EncryptedException; the using block
            // still disposes the message.
            if (mMessage.IsEncrypted)
            {
                throw new EncryptedException("File is encrypted and can not be processed.");
            }
            MailMessageLoader.Create(mMessage, document.GetSheets(), fOutput).Commit(lineBreak);
        }
        return document;
    }

    /// <summary>
    /// Unlike the other overloads this one looks up no LineBreak itself;
    /// ProcessFolderForMailMessages does that once per folder it visits.
    /// </summary>
    private static HtmlCssDocument GetResources(Stream fStream, Aspose.Email.Storage.Pst.PersonalStorageLoadOptions fOptions, MailMessageOutput fOutput, FileFormatType fType)
    {
        HtmlCssDocument document = GetResources(fType);
        HiddenInstanceFinder.SendMessage(fOptions, LicenseLoader2.IsLicensed(), DefaultFormat.GetInstance2().CopyrightNotice());
        using (Aspose.Email.Storage.Pst.PersonalStorage pstStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromStream(fStream, fOptions))
        {
            ProcessFolderForMailMessages(pstStorage.RootFolder, pstStorage, document, fOutput);
            return document;
        }
    }

    private static HtmlCssDocument GetResources(Stream fStream, Aspose.Email.Storage.Mbox.MboxLoadOptions fLoadOptions, MailMessageOutput mOutput, FileFormatType fType)
    {
        HtmlCssDocument document = GetResources(fType);
        LineBreak lineBreak = document.GetStyleFactory().FirstElementChild() as LineBreak;
        HiddenInstanceFinder.SendMessage(fLoadOptions, LicenseLoader2.IsLicensed(), DefaultFormat.GetInstance2().CopyrightNotice());
        using (Aspose.Email.Storage.Mbox.MboxStorageReader mboxSreader = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(fStream, fLoadOptions))
        {
            MailMessage mMessage;
            // ReadNextMessage returns null after the last message; each message is disposed right
            // after it is committed.
            while ((mMessage = mboxSreader.ReadNextMessage()) != null)
            {
                MailMessageLoader.Create(mMessage, document.GetSheets(), mOutput).Commit(lineBreak);
                mMessage.Dispose();
            }
        }
        return document;
    }

    /// <summary>
    /// Depth-first walk: for each subfolder, every message is extracted as a MapiMessage, converted
    /// to a MailMessage and committed, and then that subfolder's own subfolders are visited.
    /// </summary>
    private static void ProcessFolderForMailMessages(Aspose.Email.Storage.Pst.FolderInfo folderInfo, Aspose.Email.Storage.Pst.PersonalStorage pstStorage, HtmlCssDocument document, MailMessageOutput output)
    {
        Aspose.Email.Storage.Pst.FolderInfoCollection subFolders = folderInfo.GetSubFolders();
        LineBreak lineBreak = document.GetStyleFactory().FirstElementChild() as LineBreak;
        foreach (Aspose.Email.Storage.Pst.FolderInfo subfolder in subFolders)
        {
            foreach (Aspose.Email.Storage.Pst.MessageInfo message in subfolder.GetContents())
            {
                Aspose.Email.Mapi.MapiMessage mapiMsg = pstStorage.ExtractMessage(message);
                Aspose.Email.Mapi.MailConversionOptions mapiConvOptions = new Aspose.Email.Mapi.MailConversionOptions();
                using (MailMessage mMessage = mapiMsg.ToMailMessage(mapiConvOptions))
                {
                    if (mMessage.IsEncrypted)
                    {
                        // As in the single-message path, one encrypted message stops the whole
                        // walk.
                        throw new EncryptedException("File is encrypted and can not be processed.");
                    }
                    MailMessageLoader.Create(mMessage, document.GetSheets(), output).Commit(lineBreak);
                }
            }
            ProcessFolderForMailMessages(subfolder, pstStorage, document, output);
        }
    }

    /// <summary>
    /// Order matters here: the LineBreak is prepended before any message is committed, so later
    /// lookups of the style factory's first element child find it; it carries an attribute chosen
    /// by MailItemFactory for the detected format.
    /// </summary>
    private static HtmlCssDocument GetResources(FileFormatType fileType)
    {
        HtmlCssDocument document = new HtmlCssDocument();
        document.GetTextResources().Add(new CssText("emailStyle.css", ResourceStrings.GetDescription(), Encoding.UTF8));
        LineBreak lineBreak = new LineBreak();
        document.GetStyleFactory().Prepend<LineBreak>(lineBreak);
        lineBreak.GetAttributes().Add(MailItemFactory.FromFormatType(fileType));
        return AddEmailStyleSheet(document);
    }

    private static HtmlCssDocument AddEmailStyleSheet(HtmlCssDocument document)
    {
        // Each call creates a new stylesheet but adds the same static mailStyleBlock to it.
        CssStylesheet styleSheet = new CssStylesheet(StringResolver.Resolve(-1069080348));
        styleSheet.Add(mailStyleBlock);
        document.GetSheets().Add(styleSheet);
        return document;
    }
}
