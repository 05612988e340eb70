/*
 * Guesses whether a text resource holds XML or CSS by test-parsing it, and returns a CssText or
 * XmlText for the first type whose check passes, or null. Types are tried from a fixed list in
 * which a requested type, or one derived from the filename, is moved to the front. The stream
 * overload records the starting position and restores it after each probe, so later probes and the
 * constructed resource read from the same place.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using GalnoRas.Editor.HtmlCss.Resources.Textual;

internal static class TextResourceFactory
{
    /// <summary>
    /// Sorted by default file type.
    /// </summary>
    private static readonly List<TextType> DefaultTypesCheckOrder = new List<TextType>
    {
        TextType.Xml, TextType.Css
    };

    /// <summary>
    /// Both arguments must be non-blank, and filename is checked first. The probes parse the
    /// pathOrUrl string itself as content, and both resources are built with UTF-8.
    /// </summary>
    internal static TextResourceBase CreateTextResource(
        string pathOrUrl,
        string filename,
        TextType defaultType)
    {
        if (StringHelpers.IsBlank(filename))
        {
            throw new System.ArgumentException(
                "Value cannot be null or empty.",
                nameof(filename));
        }

        if (StringHelpers.IsBlank(pathOrUrl))
        {
            throw new System.ArgumentException(
                "Value cannot be null or empty.",
                nameof(pathOrUrl));
        }

        TextType defaultFileType = defaultType;
        // With no explicit type, the filename extension decides which type is tried first.
        if (defaultType == TextType.Undefined)
        {
            defaultFileType = TextType.ParseFromFilenameWithExtension(filename);
        }

        var checkOrder = CollectionHelpers.ToList(DefaultTypesCheckOrder);

        // A known type missing from the check list throws InvalidOperationException. Otherwise it
        // is moved to index 0, so a CSS default gives the order Css, Xml.
        if (defaultFileType != TextType.Undefined)
        {
            if (!checkOrder.Contains(defaultFileType))
                throw new System.InvalidOperationException(
                    string.Format(
                        "Couldn't check different file types: the file {0} is supposed to contain {2} but is expected to be of the following type: {1}.",
                        defaultFileType.FormalName,
                        filename,
                        defaultType.FormalName));

            var indexOfDefaultFileType = checkOrder.IndexOf(defaultFileType);
            var defFileType = checkOrder[indexOfDefaultFileType];
            checkOrder.RemoveAt(indexOfDefaultFileType);

            checkOrder.Insert(0, defFileType);
        }

        // Stays null when no probe passes, and that null is what the caller receives.
        TextResourceBase detectedFileType = null;
        foreach (TextType type in checkOrder)
        {
            if (type == TextType.Css)
            {
                if (IsResourcePotentiallyCss(pathOrUrl))
                {
                    detectedFileType = new CssText(filename, pathOrUrl, Encoding.UTF8);
                    break;
                }
            }
            else if (type == TextType.Xml)
            {
                if (IsResourcePotentiallyXml(pathOrUrl))
                {
                    detectedFileType = new XmlText(filename, pathOrUrl, Encoding.UTF8);
                    break;
                }
            }
        }

        return detectedFileType;
    }

    /// <summary>
    /// Same selection as CreateTextResource, but the stream must be readable and the given encoding
    /// is used for the CSS probe and for either constructed resource.
    /// </summary>
    internal static TextResourceBase CreateTextResourceFromStream(
        Stream stream,
        string filename,
        Encoding encoding,
        TextType defaultType)
    {
        if (StringHelpers.IsBlank(filename))
        {
            throw new System.ArgumentException(
                "Value cannot be null or empty.",
                nameof(filename));
        }

        StreamValidator.ValidateReadable(stream, false);

        // Start position that each probe restores before returning.
        var stockFileType = stream.Position;

        var defaultFileType = defaultType;
        if (defaultType == TextType.Undefined)
        {
            defaultFileType = TextType.ParseFromFilenameWithExtension(filename);
        }

        var checkOrder = CollectionHelpers.ToList(DefaultTypesCheckOrder);

        if (defaultFileType != TextType.Undefined)
        {
            if (!checkOrder.Contains(defaultFileType))
                throw new System.InvalidOperationException(
                    string.Format(
                        "Couldn't check different file types: the file {0} is supposed to contain {2} but is expected to be of the following type: {1}.",
                        defaultFileType.FormalName,
                        filename,
                        defaultType.FormalName));

            var indexOfDefaultFileType = checkOrder.IndexOf(defaultFileType);
            var defFileType = checkOrder[indexOfDefaultFileType];
            checkOrder.RemoveAt(indexOfDefaultFileType);
            
            checkOrder.Insert(0, defFileType);
        }

        TextResourceBase detectedFileType = null;
        foreach (TextType type in checkOrder)
        {
            if (type == TextType.Css)
            {
                if (
                    IsResourcePotentiallyCss(
                        stream,
                        stockFileType,
                        encoding))
                {
                    detectedFileType = new CssText(filename, stream, encoding);
                    break;
                }
            }
            else if (type == TextType.Xml)
            {
                if (IsResourcePotentiallyXml(stream, stockFileType))
                {
                    detectedFileType = new XmlText(filename, stream, encoding);
                    break;
                }
            }
        }

        return detectedFileType;
    }

    /// <summary>
    /// True when the normalized, tokenized text parses into at least one CSS node. Any exception
    /// from normalizing, tokenizing or parsing counts as not CSS.
    /// </summary>
    private static bool IsResourcePotentiallyCss(string cssContent)
    {
        try
        {
            return !CollectionHelpers.IsEmpty<CssNode>(
                CssParser2.ParseStylesheet(CssTokenizer.Tokenize(TextNormalizer.NormalizeText(cssContent))));
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// The reader is not disposed, because disposing a StreamReader also closes the stream the
    /// resource still needs.
    /// </summary>
    private static bool IsResourcePotentiallyCss(
        Stream stream,
        long stockFileType,
        Encoding encoding)
    {
        var cssContent = new StreamReader(stream, encoding).ReadToEnd();

        // The read consumed the stream, so the position goes back before the next probe or
        // constructor reads it.
        stream.Position = stockFileType;

        return IsResourcePotentiallyCss(cssContent);
    }

    private static bool IsResourcePotentiallyXml(string xmlContent)
    {
        using (var xdtdContentReader = new StringReader(xmlContent))
        {
            return IsDocumentXmlAndStallsAtSyntaxErrorInTheWriterFrame(xdtdContentReader);
        }
    }

    /// <summary>
    /// The StreamReader uses its default encoding detection, not the caller's encoding, and is left
    /// undisposed so the stream stays open.
    /// </summary>
    private static bool IsResourcePotentiallyXml(Stream stream, long stockFileType)
    {
        var is_document_xml_and_stalls_at_syntax_error_in_the_writer_frame =
            IsDocumentXmlAndStallsAtSyntaxErrorInTheWriterFrame(new StreamReader(stream));

        stream.Position = stockFileType;

        return is_document_xml_and_stalls_at_syntax_error_in_the_writer_frame;
    }

    /// <summary>
    /// True only when XmlDocument loads the whole input; an XmlException gives false, and other
    /// exception types propagate. The null XmlResolver keeps external resources referenced by the
    /// document from being fetched, and allowing a DTD lets documents with a DOCTYPE load instead
    /// of failing the probe.
    /// </summary>
    private static bool IsDocumentXmlAndStallsAtSyntaxErrorInTheWriterFrame(TextReader textReader)
    {
        var xmlReaderSettings = new XmlReaderSettings();
        // DO NOT REMOVE THIS!
        xmlReaderSettings.XmlResolver = null;
        // DO NOT REMOVE THIS!
        xmlReaderSettings.ProhibitDtd = false;
        using (var xmlReader = XmlReader.Create(textReader, xmlReaderSettings))
        {
            try
            {
                new XmlDocument().Load(xmlReader);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
