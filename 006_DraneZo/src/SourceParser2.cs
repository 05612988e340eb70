/*
 * Loads a font descriptor from a stream source. It reads the whole stream as ASCII text, takes a
 * named group from the first match of namePattern as the font name, and builds a Type1 FontFile2
 * keyed to the source. Load rethrows InvalidOperationFailure unchanged and wraps any other
 * exception in ComponentException.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

internal sealed partial class SourceParser2 : ParserBase
{
    private StreamSource2 source;

    private FontFile2 font;

    /// <summary>
    /// Compiled once and shared by every parser instance.
    /// </summary>
    private static readonly Regex namePattern = new(StringDecoder2.GetString(1580473475), global::System.Text.RegularExpressions.RegexOptions.Compiled);

    public FontFile2 Load(StreamSource2 source)
    {
        try
        {
            this.source = source;
            Initialize();
            ReadFont();
            return font;
        }
        catch (InvalidOperationFailure)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new ComponentException(StringDecoder2.GetString(1580579693), ex);
        }
    }

    private void ReadFont()
    {
        Stream stream;
        // Stays empty when the pattern finds no match; that empty name is then used for both name
        // arguments.
        string name = string.Empty;
        stream = source.OpenStream();

        try
        {
            stream.Position = 0L;
            // The buffer size comes from the stream length cast to int, and the whole stream is
            // read in one call.
            byte[] buffer = new byte[(int)stream.Length];
            stream.Read(buffer, 0, (int)stream.Length);
            string text = Encoding.ASCII.GetString(buffer);
            MatchCollection matches = namePattern.Matches(text);

            if (matches.Count > 0)
            {
                name = matches[0].Groups[StringDecoder2.GetString(1580696750)].Value;
            }

            font = new FontFile2(name, name, FontFormat.Type1, new ResourceKey5(source));
        }
        finally
        {
            // The stream is closed only when the source supports range access.
            if (source != null && source.SupportsRange())
            {
                stream.Close();
            }
        }
    }
}
