/*
 * Opens a document stream with a format library to collect summary metadata: format, page, sheet
 * or slide count, stream length and an encryption flag. Each reader records the stream position on
 * entry and restores it in a finally block, so one stream can be probed by several readers in
 * turn. Load failures are logged as warnings through the optional logger and become a null result.
 * In the spreadsheet, PDF and word-processing readers, password failures are instead rethrown as
 * the editor's own password exceptions.
 */
using System;
using Aspose.Email.Tools;
using FileFormatInfo = Aspose.Email.FileFormatInfo;
using GalnoRas.Editor;
using GalnoRas.Editor.Metadata;


internal static class DocumentMetadataReader
{
    /// <summary>
    /// Returns null when the workbook cannot be loaded for any reason other than a password
    /// problem; the password is passed on as given, null included.
    /// </summary>
    internal static SpreadsheetDocumentInfo? ReadSpreadsheetInfo (
        System.IO.Stream stream
        , string password
        , ILogSink logger)
    {
        // The position is captured before loading, so the finally block can rewind the stream
        // after the library has read from it.
        var initialPosition = stream.Position;
        var loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Auto
        ) {
                            Password = password
                          };

        SpreadsheetDocumentInfo? result;

        try
        {
            // The workbook is disposed once the values are taken, so only plain numbers and flags
            // leave the using block.
            using (var workbook = new Aspose.Cells.Workbook(stream, loadOptions))
            {
                DiagnosticTrace.Write(workbook, true, string.Empty);

                GalnoRas.Editor.Formats.SpreadsheetFormats documentFormat;

                switch (workbook.FileFormat)
                {
                    case Aspose.Cells.FileFormatType.Excel97To2003:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xls;

                        break;

                    case Aspose.Cells.FileFormatType.SpreadsheetML:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.SpreadsheetML;

                        break;

                    case Aspose.Cells.FileFormatType.Xlt:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xlt;

                        break;

                    case Aspose.Cells.FileFormatType.Xlsx:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xlsx;

                        break;

                    case Aspose.Cells.FileFormatType.Xlsm:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xlsm;

                        break;

                    case Aspose.Cells.FileFormatType.Xlsb:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xlsb;

                        break;

                    case Aspose.Cells.FileFormatType.Xltx:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xltx;

                        break;

                    case Aspose.Cells.FileFormatType.Xltm:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xltm;

                        break;

                    case Aspose.Cells.FileFormatType.Xlam:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xlam;

                        break;

                    case Aspose.Cells.FileFormatType.Ods:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Ods;

                        break;

                    case Aspose.Cells.FileFormatType.Fods:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Fods;

                        break;

                    case Aspose.Cells.FileFormatType.Sxc:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Sxc;

                        break;

                    case Aspose.Cells.FileFormatType.Dif:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Dif;

                        break;

                    case Aspose.Cells.FileFormatType.Csv:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Csv;

                        break;

                    case Aspose.Cells.FileFormatType.TabDelimited:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Tsv;

                        break;

                    // Any library format not listed above is reported as Xlsx instead of failing.
                    default:
                        documentFormat = GalnoRas.Editor.Formats.SpreadsheetFormats.Xlsx;

                        break;
                }

                // The length is the length of the whole stream, whatever the start position was.
                result = new SpreadsheetDocumentInfo(documentFormat
                                                     , workbook.Worksheets.Count
                                                     , stream.Length
                                                     , workbook.Settings.IsEncrypted);
            }
        }
        catch (Aspose.Cells.CellsException exception)
        {
            // Only the incorrect-password code is rethrown. A null or empty password means none
            // was supplied, so it becomes PasswordRequiredException; otherwise it becomes
            // IncorrectPasswordException. The finally block still rewinds the stream as these
            // exceptions leave the method.
            if (exception.Code == Aspose.Cells.ExceptionType.IncorrectPassword)
            {
                if (string.IsNullOrEmpty(password))
                {
                    throw new PasswordRequiredException("Password required.");
                }
                else
                {
                    throw new IncorrectPasswordException("Incorrect password.");
                }
            }

            // The logger is optional; without it, a failure shows only as a null result.
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open workbook: {0},\nError code [{1}]", exception.Message, exception.Code));
            }
            result = null;
        }
        catch (Exception exception)
        {
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open workbook: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }
            result = null;
        }
        finally
        {
            // The position is restored only when it has moved and the stream can seek;
            // object.Equals compares the two boxed long values.
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }

        return result;
    }


    /// <summary>
    /// Takes no password, so every failure, encryption problems included, is logged and returns
    /// null.
    /// </summary>
    internal static FixedLayoutDocumentInfo? ReadXpsInfo (
        System.IO.Stream stream
        , ILogSink logger)
    {
        var initialPosition = stream.Position;

        var loadOptions = new DraneZo.XpsLoadOptions();

        try
        {
            var document = PdfDocumentLoader.LoadWithOptions(stream, loadOptions, true, string.Empty);

            // The format is always reported as Xps; the page count and encryption flag come from
            // the loaded document.
            var result = new FixedLayoutDocumentInfo(GalnoRas.Editor.Formats.FixedLayoutFormats.Xps
                                                     , document.Pages.Count
                                                     , stream.Length
                                                     , document.IsEncrypted);

            return result;
        }
        catch (Exception exception)
        {
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open document: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }
        }
        finally
        {
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }

        return null;
    }


    /// <summary>
    /// The readability check runs before the position is captured and outside the try block, so
    /// whatever it throws reaches the caller without logging.
    /// </summary>
    internal static FixedLayoutDocumentInfo? ReadPdfInfo (
        System.IO.Stream stream
        , string password
        , ILogSink logger)
    {
        StreamUtilities.ValidateReadable(stream, true);

        var initialPosition = stream.Position;

        try
        {
            var document = PdfDocumentLoader.LoadWithLicense(stream, password, true, string.Empty);

            return new FixedLayoutDocumentInfo(GalnoRas.Editor.Formats.FixedLayoutFormats.Pdf
                                               , document.Pages.Count
                                               , stream.Length
                                               , document.IsEncrypted);
        }
        catch (DraneZo.InvalidPasswordException)
        {
            // This specific catch must precede the general one; a null or empty password gives
            // PasswordRequiredException, any other gives IncorrectPasswordException.
            if (string.IsNullOrEmpty(password))
            {
                throw new PasswordRequiredException("The document is encrypted. Password is required to open the document.");
            }
            else
            {
                throw new IncorrectPasswordException("The document is encrypted. Incorrect password has been supplied to open the document.");
            }
        }
        catch (Exception exception)
        {
            // Non-password failures fall through to the null return after the finally block
            // rewinds the stream.
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open document: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }
        }
        finally
        {
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }

        return null;
    }


    /// <summary>
    /// Returns null when the load format is unknown or loading fails for a reason other than an
    /// incorrect password.
    /// </summary>
    internal static WordProcessingDocumentInfo? ReadWordProcessingInfo (
        System.IO.Stream stream
        , string password
        , ILogSink logger)
    {
        var initialPosition = stream.Position;
        // The password is passed even when null, and the options are adjusted by ServiceInvoker
        // before loading.
        var loadOptions = new ZenbeMex.Loading.LoadOptions(ZenbeMex.LoadFormat.Auto, password, null);
        ServiceInvoker.ConfigureLoadOptions(loadOptions, true);

        try
        {
            var document = new ZenbeMex.Document(stream, loadOptions);
            // The detected format is read first, then the page layout is updated, so PageCount is
            // taken after layout.
            var format = document.OriginalLoadFormat;
            document.UpdatePageLayout();
            var pagesCount = document.PageCount;

            GalnoRas.Editor.Formats.WordProcessingFormats documentFormat;

            switch (format)
            {
                case ZenbeMex.LoadFormat.Doc:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Doc;

                    break;

                case ZenbeMex.LoadFormat.Docx:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Docx;

                    break;

                case ZenbeMex.LoadFormat.Dot:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Dot;

                    break;

                case ZenbeMex.LoadFormat.Docm:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Docm;

                    break;

                case ZenbeMex.LoadFormat.Dotx:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Dotx;

                    break;

                case ZenbeMex.LoadFormat.Dotm:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Dotm;

                    break;

                // All four flat OPC variants collapse to FlatOpc, so their macro and template
                // distinctions are not kept.
                case ZenbeMex.LoadFormat.FlatOpc:
                case ZenbeMex.LoadFormat.FlatOpcMacroEnabled:
                case ZenbeMex.LoadFormat.FlatOpcTemplate:
                case ZenbeMex.LoadFormat.FlatOpcTemplateMacroEnabled:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.FlatOpc;

                    break;

                case ZenbeMex.LoadFormat.Rtf:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Rtf;

                    break;

                case ZenbeMex.LoadFormat.Odt:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Odt;

                    break;

                case ZenbeMex.LoadFormat.Ott:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Ott;

                    break;

                case ZenbeMex.LoadFormat.WordML:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.WordML;

                    break;

                // An unknown format returns null from inside the try block; the finally block
                // still rewinds the stream.
                case ZenbeMex.LoadFormat.Unknown:
                    return null;

                // Any other recognised load format is reported as Docx.
                default:
                    documentFormat = GalnoRas.Editor.Formats.WordProcessingFormats.Docx;

                    break;
            }

            // The encryption flag is true whenever a password argument was passed (non-null, even
            // empty); it is not read from the document.
            var result = new WordProcessingDocumentInfo(documentFormat, pagesCount
                                                        , stream.Length
                                                        , password != null);

            return result;
        }
        catch (ZenbeMex.IncorrectPasswordException)
        {
            // An incorrect password is not split into required and incorrect here; the
            // parameterless exception is thrown in both cases.
            throw new IncorrectPasswordException();
        }
        catch (Exception exception)
        {
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open document: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }
        }
        finally
        {
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }

        return null;
    }


    /// <summary>
    /// Only detects the container format; it reads no counts and takes no password.
    /// </summary>
    internal static EmailDocumentInfo? ReadEmailInfo (
        System.IO.Stream stream

        , ILogSink logger)
    {
        var initialPosition = stream.Position;

        // Detection runs before the try block, so anything it throws propagates to the caller
        // instead of being logged.
        FileFormatInfo formatInfo = FileFormatUtil.DetectFileFormat(stream);

        try
        {
            GalnoRas.Editor.Formats.EmailFormats emailFormat;

            switch (formatInfo.FileFormatType)
            {
                case Aspose.Email.FileFormatType.Msg:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Msg;

                    break;

                case Aspose.Email.FileFormatType.Eml:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Eml;

                    break;

                case Aspose.Email.FileFormatType.Mht:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Mhtml;

                    break;

                case Aspose.Email.FileFormatType.Vcf:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Vcf;

                    break;

                case Aspose.Email.FileFormatType.Pst:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Pst;

                    break;

                case Aspose.Email.FileFormatType.Tnef:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Tnef;

                    break;

                case Aspose.Email.FileFormatType.Mbox:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Mbox;

                    break;

                case Aspose.Email.FileFormatType.Oft:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Oft;

                    break;

                // Unknown and every unlisted type both fall back to Msg, so once detection
                // succeeds a format is always reported.
                case Aspose.Email.FileFormatType.Unknown:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Msg;

                    break;

                default:
                    emailFormat = GalnoRas.Editor.Formats.EmailFormats.Msg;

                    break;
            }

            // Only the format and the stream length are recorded.
            return new EmailDocumentInfo(emailFormat, stream.Length);
        }
        catch (Exception exception)
        {
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open document: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }

            return null;
        }
        finally
        {
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }
    }


    internal static int? ReadSlideCount (
        System.IO.Stream stream

        , string password
        , ILogSink logger)
    {
        var initialPosition = stream.Position;

        var loadOptions = new Aspose.Slides.LoadOptions(Aspose.Slides.LoadFormat.Auto);

        // The password is set only when non-empty, so null and "" both load without one; a
        // password failure is logged like any other error and yields null.
        if (!string.IsNullOrEmpty(password))
        {
            loadOptions.Password = password;
        }

        try
        {
            // The opened presentation is used only for its slide count.
            return LicenseHelper.OpenPresentation(stream, loadOptions, true, null).Slides.Count;
        }
        catch (Exception exception)
        {
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open document: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }

            return null;
        }
        finally
        {
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }
    }


    /// <summary>
    /// Maps the FormatCode to a load format before opening: Primary to Pdf, Mobi to Mobi, Azw3 to
    /// Azw3.
    /// </summary>
    internal static int? ReadWordPageCount (
        System.IO.Stream stream

        , FormatCode helpFormat
        , ILogSink logger)
    {
        var initialPosition = stream.Position;

        ZenbeMex.LoadFormat format;

        if (helpFormat == FormatCode.Primary)
        {
            format = ZenbeMex.LoadFormat.Pdf;
        }
        else if (helpFormat == FormatCode.Mobi)
        {
            format = ZenbeMex.LoadFormat.Mobi;
        }
        else if (helpFormat == FormatCode.Azw3)
        {
            format = ZenbeMex.LoadFormat.Azw3;
        }
        else
            throw new InvalidOperationException(string.Format("Unknown help format - {0}", helpFormat.GetFormatName()));
        // Any other FormatCode has already thrown InvalidOperationException above, before the try
        // block and before the stream is read; no password is supplied here.
        var loadOptions = new ZenbeMex.Loading.LoadOptions(format, null, null);
        ServiceInvoker.ConfigureLoadOptions(loadOptions, true);

        try
        {
            var document = new ZenbeMex.Document(stream, loadOptions);
            // The layout is updated before reading PageCount, as in ReadWordProcessingInfo.
            document.UpdatePageLayout();
            return document.PageCount;
        }
        catch (Exception exception)
        {
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open document: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }
        }
        finally
        {
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }

        return null;
    }


    /// <summary>
    /// Counts pages through PageCounter with no format hint; any failure is logged and returns
    /// null.
    /// </summary>
    internal static int? ReadPageCount (
        System.IO.Stream stream

        , ILogSink logger)
    {
        var initialPosition = stream.Position;

        try
        {
            return PageCounter.CountPages(stream);
        }
        catch (Exception exception)
        {
            if (logger != null)
            {
                logger.Warn(string.Format("Failed to open project: {0},\nError message: {1}", exception.GetType().FullName, exception.Message));
            }

            return null;
        }
        finally
        {
            if (!Equals(stream.Position, initialPosition) && stream.CanSeek)
            {
                stream.Position = initialPosition;
            }
        }
    }
}
