/*
 * Loads a Type 1 font definition from a stream source. It reads the whole stream as ASCII text and
 * takes the font name from the first match of a shared, compiled regex.
 */
using Aspose.Font.Exceptions;
using Aspose.Font.Sources;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class Type1FontLoader : FontLoaderBase2
{
    private StreamSource source;

    private FontDefinition definition;

    private static Regex nameRegex = new Regex(StringDecoder.GetString(1905183661), RegexOptions.Compiled);

    public FontDefinition LoadFontDefinition(StreamSource container)
    {
        // FontException and its subtypes pass through unchanged. Any other failure is wrapped in a
        // FontLoadException that keeps the original as its inner exception.
        try
        {
            source = container;
            Initialize();
            ReadFontName();
            return definition;
        }
        catch (FontException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new FontLoadException(StringDecoder.GetString(1905224315), ex);
        }
    }

    private void Initialize()
    {
    }

    private void ReadFontName()
    {
        string text = string.Empty;
        Stream stream = source.GetFontStream();
        try
        {
            stream.Position = 0L;
            byte[] array2 = new byte[stream.Length];
            stream.Read(array2, 0, (int)stream.Length);
            string input = Encoding.ASCII.GetString(array2);
            MatchCollection matchCollection = nameRegex.Matches(input);
            if (matchCollection.Count > 0)
            {
                // Only the first match counts. With no match the name stays an empty string, and
                // the definition is still created with it as both names.
                text = matchCollection[0].Groups[StringDecoder.GetString(1905221509)].Value;
            }
            definition = new FontDefinition(text, text, FontType.Type1, new FontFileDefinition(source));
        }
        finally
        {
            // The stream is closed here only when the source asks for it; otherwise this method
            // leaves it open.
            if (source != null && source.MustCloseAfterUse())
            {
                stream.Close();
            }
        }
    }
}
