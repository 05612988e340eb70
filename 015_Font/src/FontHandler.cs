/*
 * Factory and shared state for font handlers. CreateHandler picks a subclass by the font's runtime
 * type and stores the font and input stream on it. Subclasses do their work in Initialize and
 * report a length through position, which GetPosition returns.
 */
using System.IO;
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.Exceptions;
using Aspose.Font.Sources;
using Aspose.Font.Ttf;
using Aspose.Font.Type1;

internal abstract class FontHandler
{
    protected Font font;
    protected Stream stream;
    protected long position;

    // The factory method
    public static FontHandler CreateHandler(Font font, Stream inputStream, Font.atc updateFontType)
    {
        FontHandler updater = null;
        // Branches are tried in order and the first match wins. A CffFont that is also an
        // EmbeddedFont gets CffSubsetter, and an unmatched type throws.
        if (font is GlyphCachingTtfFont)
        {
            updater = new CompositeGlyphClosure();
        }
        else if (font is TtfFont)
        {
            updater = new TtfFontWriter2();
            (updater as TtfFontWriter2).SetFontSource(updateFontType);
        }
        else if (font is Type1Font)
        {
            updater = new Type1FontHandler();
        }
        else if (font is CffFont)
        {
            if (font is EmbeddedFont)
            {
                updater = new CffSubsetter();
            }
            else
            {
                updater = new CffFontHandler();
            }
        }
        else
        {
            throw new FontNotSupportedOperationException(StringDecoder.GetString(1905210736));
        }

        // These fields are set after construction, so handler constructors cannot see font or
        // stream.
        updater.font = font;
        updater.stream = inputStream;
        return updater;
    }

    public abstract void Initialize();

    public static StreamFontSource CreateSource(StreamSource inputSource, Stream inputStream)
    {
        return new StreamFontSource(inputSource, inputStream);
    }

    /// <summary>
    /// Gets the length of the new font file.
    /// </summary>
    /// <value>
    /// The length of the new font file.
    /// </value>
    public virtual long GetPosition()
    {
        return this.position;
    }

    public Font GetFont()
    {
        return this.font;
    }
}
