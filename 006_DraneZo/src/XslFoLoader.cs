/*
 * Loads an XSL-FO source into a Document. It first picks a base path for resolving relative
 * resources. If an XSL stream is given, it runs the transform and parses the resulting text from
 * memory. A ParseErrorCollector stored in the resource settings' image-cache slot receives parser
 * messages according to the chosen handling type. HandleParseError and BuildParseException read
 * that collector back to decide how a failed parse surfaces. Pages are converted only when parsing
 * succeeds.
 */
using System;
using System.Linq;
using System.Text;
using DraneZo.Tagged;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Collections.Generic;
using DraneZo;

internal sealed class XslFoLoader : DocumentConverter2
{
    /// <summary>
    /// Ensures a trailing separator so the base Uri treats the last segment as a directory.
    /// Relative URI resolution drops a final segment that lacks one. For example, "docs" becomes
    /// "docs" plus the platform separator.
    /// </summary>
    protected static string NormalizeBasePath(string path)
    {
        char directorySeparatorChar = Path.DirectorySeparatorChar;
        string directorySeparator = directorySeparatorChar.ToString();
        directorySeparatorChar = Path.AltDirectorySeparatorChar;
        string altDirectorySeparator = directorySeparatorChar.ToString();
        // TrimEnd with an empty array trims trailing whitespace.
        path = path.TrimEnd(new char[0]);
        if (path.EndsWith(directorySeparator) || path.EndsWith(altDirectorySeparator)) {
            return path;
        }
        // A path that already uses the alternate separator gets that one appended, keeping "a/b"
        // as "a/b/" instead of mixing styles.
        if (path.Contains(altDirectorySeparator)) {
            return path + altDirectorySeparator;
        }
        return path + directorySeparator;
    }
    internal static void LoadXslFo(Document document, Stream source, XslFoLoadOptions options)
    {
        // The explicit BasePath option wins. Otherwise the directory of a FileStream source is
        // used, and other stream types leave no base path.
        string basePath = null;
        if (!string.IsNullOrEmpty(options.BasePath)) {
            basePath = options.BasePath;
        } else {
            if (source is FileStream) {
                basePath = Path.GetDirectoryName((source as FileStream).Name);
            }
        }
        // The parser reads source2. It is the original stream unless an XSLT produced new text.
        Stream source2 = source;
        if (options.XslStream != null) {
            // The whole transform output is held as a string and re-encoded as UTF-8, so the
            // parser sees the transformed document.
            string text = DocumentConverter2.ApplyXslt(source, options.XslStream, options.XsltArgumentList);
            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(text));
            source2 = memoryStream;
            // reservedText is used as a file path, and the transformed text is written there as a
            // copy.
            if (!string.IsNullOrEmpty(options.reservedText)) {
                File.WriteAllText(options.reservedText, text);
            }
        }
        ResourceSettings resourceSettings = new ResourceSettings();
        resourceSettings.SetUriResolver(new DocumentConverter2.ResourceResolver());
        if (!string.IsNullOrEmpty(basePath)) {
            // GetFullPath resolves a relative base path against the current directory, since the
            // Uri constructor needs an absolute path here.
            resourceSettings.SetBaseUri(new Uri(Path.GetFullPath(NormalizeBasePath(basePath))));
        }
        // The collector goes into the image-cache slot, and both error helpers cast that slot
        // back. The collector's constructor can throw on inconsistent options before any parsing
        // happens.
        resourceSettings.SetImageCache(new XslFoLoader.ParseErrorCollector(options.ParsingErrorsHandlingType, options.WarningHandler));
        List<ResizableBox> components = new List<ResizableBox>();
        try {
            components = XslFoParser.Parse(source2, resourceSettings);
        } catch (Exception ex) {
            // Returning here skips page conversion. If HandleParseError returns without throwing,
            // the document gets no pages from this source.
            HandleParseError(ex, resourceSettings);
            return;
        }
        DocumentConverter2.ConvertPages(components, document, options);
    }
    /// <summary>
    /// Chooses how a parse failure surfaces. TryIgnore wraps it with the collected messages.
    /// ThrowExceptionImmediately rethrows it. InvokeCustomHandler returns quietly on the stop
    /// marker and wraps anything else. Any other value throws a generic PdfException.
    /// </summary>
    private static void HandleParseError(Exception ex, ResourceSettings ctx)
    {
        XslFoLoader.ParseErrorCollector collector = (XslFoLoader.ParseErrorCollector)ctx.GetImageCache();
        XslFoLoadOptions.ParsingErrorsHandlingTypes parsingErrorsHandlingType = collector.ErrorHandling;
        switch (parsingErrorsHandlingType) {
        default:
            break;
        case XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore:
            throw XslFoLoader.BuildParseException(ex, ctx);
        case XslFoLoadOptions.ParsingErrorsHandlingTypes.ThrowExceptionImmediately:
            throw ex;
        case XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler:
            // This is the same lookup that AddMessage uses for the FormatException it throws when
            // the callback does not return Continue, so this branch treats that exception as a
            // requested stop.
            if (ex is FormatException && ex.Message == StringTable5.Lookup(-844417441)) {
                return;
            }
            throw XslFoLoader.BuildParseException(ex, ctx);
        }
        throw new PdfException(StringTable5.Lookup(-844417325));
    }
    /// <summary>
    /// With no collected messages, the original exception is returned as is. Otherwise a
    /// PdfException is built whose text embeds ex.Message and all collected messages joined by a
    /// separator, with ex as the inner exception.
    /// </summary>
    private static Exception BuildParseException(Exception ex, ResourceSettings ctx)
    {
        XslFoLoader.ParseErrorCollector collector = (XslFoLoader.ParseErrorCollector)ctx.GetImageCache();
        List<string> collectedErrors = collector.collectedErrors;
        Exception result;
        if (collectedErrors.Count == 0) {
            result = ex;
        } else {
            result = new PdfException(string.Concat(new string[]{
StringTable5.Lookup(-844417393) + StringTable5.Lookup(-844417211) + ex.Message + StringTable5.Lookup(-844417180),
StringTable5.Lookup(-844417162),
StringTable5.Lookup(-844417085),
StringTable5.Lookup(-844417113),
StringTable5.Lookup(-844418986),
string.Join(StringTable5.Lookup(-844419071), collectedErrors.ToArray()),
StringTable5.Lookup(-844418986)
}), ex);
        }
        return result;
    }

    /// <summary>
    /// Receives parser messages and applies the handling type. It keeps messages that were ignored
    /// or allowed to continue, for later error reports.
    /// </summary>
    private sealed class ParseErrorCollector : ITextSink
    {
        internal XslFoLoadOptions.ParsingErrorsHandlingTypes ErrorHandling;
        private IWarningCallback warningCallback;
        internal List<string> collectedErrors = new List<string>();

        private ParseErrorCollector()
        {
        }
        /// <summary>
        /// Options are checked in order. A callback paired with any type other than
        /// InvokeCustomHandler throws. InvokeCustomHandler without a callback throws. Any type
        /// other than the three handled ones throws. TryIgnore or ThrowExceptionImmediately with a
        /// null callback passes.
        /// </summary>
        internal ParseErrorCollector(XslFoLoadOptions.ParsingErrorsHandlingTypes handlingType, IWarningCallback callback)
        {
            if (callback != null) {
                if (handlingType != XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler) {
                    throw new PdfException(StringTable5.Lookup(-844418036));
                }
            }
            if (handlingType != XslFoLoadOptions.ParsingErrorsHandlingTypes.ThrowExceptionImmediately && handlingType != XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore) {
                if (handlingType == XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler) {
                    if (callback == null) {
                        throw new PdfException(StringTable5.Lookup(-844417873));
                    }
                } else {
                    throw new PdfException(StringTable5.Lookup(-844417590));
                }
            }
            ErrorHandling = handlingType;
            warningCallback = callback;
        }
        /// <summary>
        /// TryIgnore only records the message. ThrowExceptionImmediately throws a PdfException
        /// containing it. InvokeCustomHandler asks the callback, records the message on Continue,
        /// and otherwise throws the stop-marker FormatException.
        /// </summary>
        void ITextSink.AddMessage(string message)
        {
            XslFoLoadOptions.ParsingErrorsHandlingTypes handlingType = ErrorHandling;
            switch (handlingType) {
            default:
                break;
            case XslFoLoadOptions.ParsingErrorsHandlingTypes.TryIgnore:
                collectedErrors.Add(message);
                return;
            case XslFoLoadOptions.ParsingErrorsHandlingTypes.ThrowExceptionImmediately:
                throw new PdfException(StringTable5.Lookup(-844417658) + message + StringTable5.Lookup(-844417460));
            case XslFoLoadOptions.ParsingErrorsHandlingTypes.InvokeCustomHandler:
                WarningInfo warning = new WarningInfo(WarningType.UnexpectedContent, message);
                if (warningCallback.Warning(warning) == ReturnAction.Continue) {
                    collectedErrors.Add(message);
                    return;
                }
                throw new FormatException(StringTable5.Lookup(-844417441));
            }
            // Reached only if ErrorHandling holds a value outside the three handled cases.
            throw new PdfException(StringTable5.Lookup(-844417503));
        }
    }
}
