/*
 * Measures text sizes with GDI+ through one Graphics object and one StringFormat, guarding each
 * use with a private lock. The parameterless constructor builds its own 1x1 bitmap-backed Graphics
 * in point units and a typographic format that counts trailing spaces. The other constructors take
 * a caller's format, or a caller's Graphics and format, and record which objects the instance
 * owns. Dispose releases only owned objects. Before each string measurement, certain substrings
 * are rewritten when the font name contains a decoded marker.
 */
using System.Drawing;

internal class TextMeasurer2 : System.IDisposable
{
    // Fields
    private bool disposed;
    private Graphics graphics;
    private ManagedImage image;
    private StringFormat stringFormat;
    /// <summary>
    /// Ownership flags decide what DisposeResources releases. ownsGraphics starts true and is
    /// cleared only by the constructor that receives a Graphics.
    /// </summary>
    private bool ownsGraphics = true;
    private bool ownsStringFormat;
    private object syncRoot = new object();

    // Constructors
    public TextMeasurer2()
    {
        lock (this.syncRoot)
        {
            this.image = new ManagedImage(1, 1);
            this.graphics = Graphics.FromImage(this.image.GetBitmap());
            // Point units mean every SizeF measured with this Graphics is in points, at 72 per
            // inch.
            this.graphics.PageUnit = GraphicsUnit.Point;
            this.ownsGraphics = true;
            this.stringFormat = new StringFormat(StringFormat.GenericTypographic);
            this.ownsStringFormat = true;
            // Without MeasureTrailingSpaces, the typographic format would leave trailing spaces
            // out of the measured width.
            this.stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }
    }

    public TextMeasurer2(StringFormat format) : this()
    {
        lock (this.syncRoot)
        {
            // This runs after this(). The owned typographic format is disposed unless the caller
            // passed that same object, and the caller's format is then kept without ownership, so
            // Dispose leaves it alone.
            if (this.ownsStringFormat && this.stringFormat != null && this.stringFormat != format)
            {
                this.stringFormat.Dispose();
            }

            this.stringFormat = format;
            this.ownsStringFormat = false;
        }
    }

    public TextMeasurer2(Graphics graphics, StringFormat format)
    {
        lock (this.syncRoot)
        {
            // Neither object is owned here, and image stays null. ownsStringFormat keeps its
            // default of false.
            this.graphics = graphics;
            this.stringFormat = format;
            this.ownsGraphics = false;
        }
    }

    // Methods
    protected virtual void DisposeResources(bool disposing)
    {
        // A second call returns early. The flag is checked before the lock is taken and set after
        // it is released.
        if (this.disposed)
        {
            return;
        }

        lock (this.syncRoot)
        {
            if (this.ownsGraphics)
            {
                if (this.image != null)
                {
                    this.image.Dispose();
                    this.image = null;
                }

                if (this.graphics != null)
                {
                    this.graphics.Dispose();
                    this.graphics = null;
                }
            }

            if (this.ownsStringFormat && this.stringFormat != null)
            {
                this.stringFormat.Dispose();
                this.stringFormat = null;
            }
        }

        this.disposed = true;
    }

    public void Dispose()
    {
        this.DisposeResources(true);
        System.GC.SuppressFinalize(this);
    }

    public SizeF MeasureString(string text, Font font)
    {
        lock (this.syncRoot)
        {
            // The rewrite changes only this method's copy of the reference, so the caller's string
            // variable is unaffected. The boolean result is ignored.
            TextMeasurer2.AdjustSymbolFontText(font, ref text);
            return this.graphics.MeasureString(text, font, PointF.Empty, this.stringFormat);
        }
    }

    public SizeF MeasureString(string text, TextFont font)
    {
        SizeF size;
        using (TemporaryFontLoader loader = new TemporaryFontLoader())
        {
            // A new loader is created for each call and disposed as soon as the measurement
            // returns.
            size = this.MeasureString(text, FontResolver.CreateFont(font, loader));
        }

        return size;
    }

    public SizeF MeasureStringLimited(string text, Font font, SizeF layoutRectangle, StringFormat format, out int charactersFitted, out int linesFitted)
    {
        lock (this.syncRoot)
        {
            TextMeasurer2.AdjustSymbolFontText(font, ref text);
            // Uses the format argument rather than the stored one, so stored flags such as
            // MeasureTrailingSpaces apply only if format has them too.
            return this.graphics.MeasureString(text, font, layoutRectangle, format, out charactersFitted, out linesFitted);
        }
    }

    public float MeasureCharWidth(char characterToMeasure, Font font)
    {
        // Goes through MeasureString, so symbol-font rewriting and the stored format both apply to
        // the single character.
        return this.MeasureString(characterToMeasure.ToString(), font).Width;
    }

    public StringFormat GetStringFormat()
    {
        lock (this.syncRoot)
        {
            // When the instance created this format, Dispose releases it. Callers must not use it
            // after that or dispose it themselves.
            return this.stringFormat;
        }
    }

    private static bool AdjustSymbolFontText(Font font, ref string text)
    {
        // On a match, four decoded substring replacements run in order and true is returned.
        // Otherwise the text is left untouched.
        if (font.Name.IndexOf(StringDecoder2.GetString(1580484447)) != -1)
        {
            text = text.Replace(StringDecoder2.GetString(1580484433), StringDecoder2.GetString(1580484456));
            text = text.Replace(StringDecoder2.GetString(1580484477), StringDecoder2.GetString(1580484468));
            text = text.Replace(StringDecoder2.GetString(1580484361), StringDecoder2.GetString(1580484352));
            text = text.Replace(StringDecoder2.GetString(1580484373), StringDecoder2.GetString(1580484396));
            return true;
        }

        return false;
    }
}
