/*
 * Loads XSL-FO input into a PDF document. LoadXslFo first picks a base directory: an explicit base
 * path, or else the folder of a file stream. It can then run an XSLT transform into an in-memory
 * UTF-8 stream, and it parses entries with export options that carry a resource resolver, the
 * optional base URI and a ParsingErrorCollector. That collector is the shared state: it receives
 * parse messages while reading and is read back by HandleException and BuildException. They use it
 * to decide whether to rethrow, to wrap the collected errors, or to stop without saving pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;

internal sealed class DocumentLoader : PdfConversionHelper
{
    /// <summary>
    /// Appends directory separator at the end if there is none.
    /// </summary>
    /// <param name="path">XSL-FO file system path.</param>
    /// <returns>Path ended in directory separator.</returns>
    protected static string EnsureTrailingSeparator(string path)
    {
        string directorySeparatorChar = Path.DirectorySeparatorChar.ToString();
        string altDirectorySeparatorChar = Path.AltDirectorySeparatorChar.ToString();
        // Trailing whitespace is trimmed first, so the separator check looks at the real last
        // character of the path.
        path = path.TrimEnd();
        if (path.EndsWith(directorySeparatorChar) || path.EndsWith(altDirectorySeparatorChar))
        {
            return path;
        }

        // A path that already uses the alternate separator gets that one appended. On Windows
        // "a/b" becomes "a/b/" while "a\b" becomes "a\b\".
        if (path.Contains(altDirectorySeparatorChar))
        {
            return path + altDirectorySeparatorChar;
        }

        return path + directorySeparatorChar;
    }

    /// <summary>
    /// Loads XSL-FO file into PDF document.
    /// </summary>
    /// <param name="document">Target PDF document.</param>
    /// <param name="input">Input XSL-FO file stream.</param>
    /// <param name="options">Loading operation options.</param>
    internal static void LoadXslFo(Document document, Stream input, XslFoLoadOptions options)
    {
        // Stays null when there is neither a base path nor a file stream, and then no base URI is
        // set on the export options.
        string? text = null;
        if (!string.IsNullOrEmpty(options.BasePath))
        {
            text = options.BasePath;
        }
        else if (input is FileStream)
        {
            text = Path.GetDirectoryName((input as FileStream)!.Name);
        }

        Stream stream = input;
        if (options.XslStream != null)
        {
            // The transformed text replaces the input, so parsing reads the XSLT output and not
            // the original stream. The text is also written to disk when an output path is given.
            string str = PdfConversionHelper.ApplyXslt(input, options.XslStream, options.XsltArgumentList);
            stream = new MemoryStream(Encoding.UTF8.GetBytes(str));
            if (!string.IsNullOrEmpty(options.OutputFilePath))
            {
                File.WriteAllText(options.OutputFilePath, str);
            }
        }

        ExportOptions3 exportOptions = new ExportOptions3();
        exportOptions.SetUriResolver(new PdfConversionHelper.ResourceResolver());
        if (text != null)
        {
            // The trailing separator matters because a Uri base without one counts as a file, so
            // relative paths would resolve against the parent folder.
            exportOptions.SetBaseUri(new Uri(Path.GetFullPath(EnsureTrailingSeparator(text))));
        }

        // The collector's constructor checks that the handling type and the warning handler fit
        // together, so a bad combination throws here before any reading.
        exportOptions.SetOutputSettings(new ParsingErrorCollector(options.ParsingErrorsHandlingType, options.WarningHandler));

        List<SizedItem> list = new List<SizedItem>();
        try
        {
            list = PayloadCodec2.ReadEntries(stream, exportOptions);
        }
        catch (Exception ex)
        {
            // HandleException either throws or returns, and returning means loading stops without
            // saving any pages.
            HandleException(ex, exportOptions);
            return;
        }

        PdfConversionHelper.SaveDocumentPages(list, document, options);
    }

    /// <summary>
    /// Handles the encountered exception appropriately to the loading options.
    /// </summary>
    /// <param name="exception">Encountered exception to be handled.</param>
    /// <param name="options">Parsing options with saved loading options.</param>
    private static void HandleException(Exception exception, ExportOptions3 options)
    {
        // Unknown values fall through the default branch to the final throw, so only the three
        // listed handling types are handled.
        switch (((ParsingErrorCollector)options.GetOutputSettings()).handlingType)
        {
            default:
                break;
            // Under TryIgnore the messages were collected rather than thrown, so the real
            // exception is wrapped together with them.
            case XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore:
                throw BuildException(exception, options);
            case XslFoLoadOptions.ParsingErrorsHandlingTypes.ThrowExceptionImmediately:
                throw exception;
            case XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler:
                // The collector throws FormatException("Continue") when the custom handler returns
                // anything other than Continue. That case is treated as a quiet stop instead of an
                // error.
                if (exception is FormatException && exception.Message == "Continue")
                {
                    return;
                }

                throw BuildException(exception, options);
        }

        throw new PdfException("Unrecognized 'ParsingErrorsHandlingTypes' value.");
    }

    /// <summary>
    /// Combines the encountered exception with the collected parsing errors.
    /// </summary>
    /// <param name="exception">Encountered exception.</param>
    /// <param name="options">Parsing options with saved loading options.</param>
    /// <returns>The exception to be thrown.</returns>
    private static Exception BuildException(Exception exception, ExportOptions3 options)
    {
        // With no collected messages the original exception is returned unchanged. Otherwise a
        // PdfException joins its message with all collected errors and keeps the original
        // exception as the inner one.
        List<string> errors = ((ParsingErrorCollector)options.GetOutputSettings()).errors;
        if (errors.Count == 0)
        {
            return exception;
        }

        return new PdfException(
            StringDecoder2.GetString(1580924832) + StringDecoder2.GetString(1580924522) + exception.Message +
            StringDecoder2.GetString(1580924421) + StringDecoder2.GetString(1580924443) +
            StringDecoder2.GetString(1580924644) + StringDecoder2.GetString(1580923208) +
            StringDecoder2.GetString(1580923259) +
            string.Join(StringDecoder2.GetString(1580923174), errors.ToArray()) +
            StringDecoder2.GetString(1580923259),
            exception);
    }

    /// <summary>
    /// Collects or reports XSL-FO parsing errors according to the handling type.
    /// </summary>
    private sealed class ParsingErrorCollector : ITextSetter
    {
        internal XslFoLoadOptions.ParsingErrorsHandlingTypes handlingType;
        private IWarningCallback warningHandler;
        /// <summary>
        /// Filled by SetText under TryIgnore, or under InvokeCustomHandler when the handler
        /// continues. BuildException reads it afterwards.
        /// </summary>
        internal List<string> errors = new List<string>();

        private ParsingErrorCollector()
        {
        }

        internal ParsingErrorCollector(XslFoLoadOptions.ParsingErrorsHandlingTypes handlingType, IWarningCallback warningHandler)
        {
            // Rule: a warning handler is allowed only with InvokeCustomHandler,
            // InvokeCustomHandler requires one, and any value outside the three known types is
            // rejected.
            if (warningHandler != null && handlingType != XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler)
            {
                throw new PdfException("Custom warning handler should be set only with the" +
                                       " 'ParsingErrorsHandlingTypes.InvokeCustomHandler' parsing errors handling type.");
            }

            if (handlingType != XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore &&
                handlingType != XslFoLoadOptions.ParsingErrorsHandlingTypes.ThrowExceptionImmediately)
            {
                if (handlingType == XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler)
                {
                    if (warningHandler == null)
                    {
                        throw new PdfException("Custom warning handler was not set" +
                                               " with the 'ParsingErrorsHandlingTypes.InvokeCustomHandler' parsing errors handling type.");
                    }
                }
                else
                {
                    throw new PdfException("Unrecognized 'ParsingErrorsHandlingType' value.");
                }
            }

            this.handlingType = handlingType;
            this.warningHandler = warningHandler;
        }

        /// <inheritdoc />
        void ITextSetter.SetText(string message)
        {
            XslFoLoadOptions.ParsingErrorsHandlingTypes parsingErrorsHandlingTypes = this.handlingType;
            switch (parsingErrorsHandlingTypes)
            {
                default:
                    break;
                // TryIgnore only records the message, so parsing goes on.
                case XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore:
                    this.errors.Add(message);
                    return;
                case XslFoLoadOptions.ParsingErrorsHandlingTypes.ThrowExceptionImmediately:
                    throw new PdfException("Unable to load document due to an XSL-FO error: " +
                                           message + " Consider setting the 'XslFoLoadOptions.ParsingErrorsHandlingType'" +
                                           " property to 'TryIgnore' value that causes skipping of unnecessary fragments" +
                                           " or 'InvokeCustomHandler' value that enables specifying custom warning handler.");
                case XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler:
                {
                    // The handler decides for each message. Continue records it and parsing goes
                    // on, while any other action aborts through a FormatException that
                    // HandleException takes as a quiet stop.
                    WarningInfo warningInfo = new WarningInfo(WarningType.UnexpectedContent, message);
                    if (this.warningHandler.Warning(warningInfo) == WarningAction.Continue)
                    {
                        this.errors.Add(message);
                        return;
                    }

                    throw new FormatException("Continue");
                }
            }

            throw new PdfException("Unrecognized 'ParsingErrorsHandlingTypes' value.");
        }
    }
}
