/*
 * Builds a CffFont from the first file of a font definition. LoadFont creates the font and calls
 * ReadFont, which wraps the file's stream at its offset, lets CffFontReader fill the font, and
 * records the number of bytes consumed in Position.
 */
using System;
using Aspose.Font;

internal sealed class CffFontDefinition : FontLoader
{
    public override Aspose.Font.Font LoadFont(Aspose.Font.Sources.FontDefinition a)
    {
        try
        {
            // Only FileDefinitions[0] is read.
            this.fileDefinition = a.FileDefinitions[0];
            this.font = new Aspose.Font.Cff.CffFont(a);
            this.Position = 0;

            this.ReadFont();
        }
        catch (System.IO.EndOfStreamException x)
        {
            if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
            {
                throw new Aspose.Font.CffExceptions.CffParsingException(StringDecoder.GetString(1905224315), x);
            }
        }
        catch (Aspose.Font.Exceptions.FontException)
        {
            throw;
        }
        catch (System.Exception x)
        {
            throw new Aspose.Font.CffExceptions.CffParsingException(StringDecoder.GetString(1905224315), x);
        }

        return this.font;
    }

    private void ReadFont()
    {
        var a = new OffsetStreamReader(this.fileDefinition.StreamSource, this.fileDefinition.StreamSource.Offset);

        // The finally block disposes the reader even when loading throws.
        try
        {
            var x = a.GetPosition();
            var b = new CffFontReader(a, this.font);

            this.font = b.Load();
            this.Position = a.GetPosition() - x;
        }
        finally
        {
            ((IDisposable)a).Dispose();
        }
    }

    private Aspose.Font.Cff.CffFont font;
    private Aspose.Font.Sources.FontFileDefinition fileDefinition;
}
