/*
 * Saves an editable document that holds mail back to an email file through Aspose.Email.
 * ExportDocument takes the root's first element child, reads its file format and picks a route:
 * single-message formats build one MailMessage and save it with matching options, while Mbox and
 * the PST family open a container and hand each qualifying message to a callback on a state
 * object. Each MailMessage and container is disposed in a finally block, even when loading fails.
 */
using System;
using System.IO;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using GalnoRas.Editor;
using GalnoRas.Editor.Options;

internal static partial class MailMessageExporter
{
    private sealed partial class MboxExportState
    {
        /// <summary>
        /// Set by SaveToMbox before any message is handed to the callback, and disposed there once
        /// the messages are done.
        /// </summary>
        public MboxrdStorageWriter writer;
    }

    //
    // Saving:
    //

    private sealed partial class PstExportState
    {
        public PersonalStorage storage;
    }

    internal static void ExportDocument(EditableDocument document, Stream output, EmailSaveOptions options)
    {
        // The root's first element child must be a LineBreak; anything else, including no child,
        // gives InvalidFormatException.
        LineBreak message = document.hif().izz().FirstElementChild() as LineBreak;
        if (message == null)
            throw new InvalidFormatException("Only email messages can be saved as email.");
        FileFormatType format = MailItemFactory.ReadFormatType(message);
        switch (format)
        {
            case FileFormatType.Eml:
                SaveSingle(output, message, SaveOptions.DefaultEml, options.MailMessageOutput);
                break;
            case FileFormatType.Msg:
                SaveSingle(output, message, SaveOptions.DefaultMsg, options.MailMessageOutput);
                break;
            // VCF and ICS sources are refused with NotSupportedException, while unlisted formats
            // get InvalidFormatException.
            case FileFormatType.Vcf:
                throw new NotSupportedException();
            case FileFormatType.Emlx:
                SaveSingle(output, message, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat),
                    options.MailMessageOutput);
                break;
            case FileFormatType.Ics:
                throw new NotSupportedException();
            case FileFormatType.Mbox:
                SaveToMbox(output, message, options.MailMessageOutput);
                break;
            case FileFormatType.Mht:
                SaveSingle(output, message, SaveOptions.DefaultMhtml, options.MailMessageOutput);
                break;
            // OST and OLM sources are written as a Unicode PST, so the output format can differ
            // from the source.
            case FileFormatType.Pst:
            case FileFormatType.Ost:
            case FileFormatType.Olm:
                SaveToPst(output, message, options.MailMessageOutput);
                break;
            // TNEF sources are saved as EML.
            case FileFormatType.Tnef:
                SaveSingle(output, message, SaveOptions.DefaultEml, options.MailMessageOutput);
                break;
            default:
                throw new InvalidFormatException(string.Format("Cannot save {0} file as email.",
                    format.ToString()));
        }
    }

    private delegate void MessageCallback(MailMessage item);

    /// <summary>
    /// Loads one message from the first element child of element and saves it to output; the
    /// options must not be null.
    /// </summary>
    private static void SaveSingle(Stream output, Element3 element, SaveOptions saveOptions,
        MailMessageOutput messageOutput)
    {
        if (saveOptions == null)
        {
            throw new ArgumentNullException("saveOptions",
                "Save options are not specified. You must specify save options for this format.");
        }
        using (MailMessage mailMessage = new MailMessage())
        {
            HiddenInstanceFinder.SendMessage(mailMessage, LicenseLoader2.IsLicensed(),
                DefaultFormat.GetInstance2().CopyrightNotice());
            MailMessageLoader.Create(element.FirstElementChild() as WbrElement, mailMessage, messageOutput).Process();
            mailMessage.Save(output, saveOptions);
        }
    }

    private static void SaveToMbox(Stream output, Element3 element, MailMessageOutput messageOutput)
    {
        MboxExportState state = new MboxExportState();
        try
        {
            state.writer = new MboxrdStorageWriter(output, true);
            ExportMessages(element, new MessageCallback(state.bzl), messageOutput);
        }
        finally
        {
            // The writer stays null if its constructor throws, so only a writer that was created
            // is disposed.
            if (state.writer != null)
            {
                state.writer.Dispose();
            }
        }
    }

    private static void SaveToPst(Stream output, Element3 element, MailMessageOutput messageOutput)
    {
        PstExportState state = new PstExportState();
        try
        {
            state.storage = PersonalStorage.Create(output, FileFormatVersion.Unicode, true);
            ExportMessages(element, new MessageCallback(state.bzn), messageOutput);
        }
        finally
        {
            if (state.storage != null)
            {
                state.storage.Dispose();
            }
        }
    }

    /// <summary>
    /// Visits every WbrElement found under element, skipping those whose Variant9 value is null or
    /// empty; each message is disposed right after the callback returns, so the callback must be
    /// done with it before returning.
    /// </summary>
    private static void ExportMessages(Element3 element, MessageCallback callback, MailMessageOutput messageOutput)
    {
        foreach (WbrElement item in element.FindElementsByTypeName<WbrElement>())
        {
            if (!string.IsNullOrEmpty(ValueVariant.Variant9.GetValueFrom(item)))
            {
                MailMessage mailMessage = new MailMessage();
                try
                {
                    HiddenInstanceFinder.SendMessage(mailMessage, LicenseLoader2.IsLicensed(),
                        DefaultFormat.GetInstance2().CopyrightNotice());
                    MailMessageLoader.Create(item, mailMessage, messageOutput).Process();
                    callback(mailMessage);
                }
                finally
                {
                    // If loading or the callback throws, the message is still disposed and the
                    // exception ends the loop, so later messages are not exported.
                    mailMessage.Dispose();
                }
            }
        }
    }
}
