using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Data;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Linq;

/// <summary>
/// Represents an Imaging Bitmap.
/// </summary>
internal sealed class BitmapWrapper : ICloneable, System.IDisposable
{
    private Bitmap bitmap;

    /// <summary>
    /// The wrapper takes ownership of the bitmap and disposes it in Dispose.
    /// </summary>
    internal BitmapWrapper(Bitmap a) { bitmap = a; }
    public BitmapWrapper(string a)
    {
        bitmap = new Bitmap(a);
    }

    /// <summary>
    /// The object that represents an Imaging Bitmap initialized from a file.
    /// </summary>
    public BitmapWrapper(string a, bool b)
    {
        bitmap = new Bitmap(a, b);
    }

    /// <summary>
    /// The object that represents an Imaging Bitmap initialized from a stream.
    /// </summary>
    public BitmapWrapper(Stream a)
    {
        // GDI+ needs the source stream to stay open for the bitmap's whole lifetime.
        bitmap = new Bitmap(a);
    }

    /// <summary>
    /// The object that represents an Imaging Bitmap initialized from a stream.
    /// </summary>
    public BitmapWrapper(Stream a, bool b)
    {
        bitmap = new Bitmap(a, b);
    }

    /// <summary>
    /// The object that represents an Imaging Bitmap initialized with a size and pixel format.
    /// </summary>
    public BitmapWrapper(int a, int b, PixelFormat2 c)
    {
        bitmap = new Bitmap(a, b, PixelFormatExtensions.ToPixelFormat(c));
    }

    /// <summary>
    /// The object that represents an Imaging Bitmap initialized from another object.
    /// </summary>
    public BitmapWrapper(BitmapWrapper a, int b, int c)
    {
        // This builds a new bitmap scaled to width b and height c. The source stays owned by its
        // own wrapper.
        bitmap = new Bitmap(a.bitmap, b, c);
    }

    /// <summary>
    /// This returns the same Bitmap the wrapper owns, not a copy, so it becomes unusable once this
    /// wrapper is disposed.
    /// </summary>
    internal Bitmap GetBitmap() { return bitmap; }

    /// <summary>
    /// Clones the object that represents an Imaging Bitmap initialized from another object.
    /// </summary>
    public object Clone() { return new BitmapWrapper((Bitmap)bitmap.Clone()); }
    /// <summary>
    /// Disposes the object that represents an Imaging Bitmap initialized from another object.
    /// </summary>
    public void Dispose() { bitmap.Dispose(); }
    /// <summary>
    /// Gets the tag of the Imaging Bitmap.
    /// </summary>
    public object GetTag() { return bitmap.Tag; }
    /// <summary>
    /// Sets the tag of the Imaging Bitmap.
    /// </summary>
    public void SetTag(object a) { bitmap.Tag = a; }
    /// <summary>
    /// Saves object that represents an Imaging Bitmap initialized from another object.
    /// </summary>
    public void Save(string a) { bitmap.Save(a); }
    /// <summary>
    /// Saves object that represents an Imaging Bitmap initialized from another object.
    /// </summary>
    public void Save(string a, RasterFormat b) { bitmap.Save(a, ImageFormatExtensions.ToImageFormat(b)); }
    /// <summary>
    /// Saves object that represents an Imaging Bitmap initialized from another object.
    /// </summary>
    public void Save(Stream a, RasterFormat b) { bitmap.Save(a, ImageFormatExtensions.ToImageFormat(b)); }

    /// <summary>
    /// Gets physical dimenstion that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public FloatSize GetPhysicalSize() { return new FloatSize(bitmap.PhysicalDimension); }
    /// <summary>
    /// Gets size that represents an Imaging bitmap initialized from another object
    /// </summary>
    public ExportSettings GetSize() { return new ExportSettings(bitmap.Size); }
    /// <summary>
    /// Gets width that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public int GetWidth() { return bitmap.Width; }
    /// <summary>
    /// Gets height that represents an Imaging bitmap initialized from another object
    /// </summary>
    public int GetHeight() { return bitmap.Height; }
    /// <summary>
    /// Gets horizontal resolution that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public float GetHorizontalResolution() { return bitmap.HorizontalResolution; }
    /// <summary>
    /// Gets vertical resolution that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public float GetVerticalResolution() { return bitmap.VerticalResolution; }
    /// <summary>
    /// Gets flags that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public int GetFlags() { return bitmap.Flags; }
    /// <summary>
    /// Gets raw format that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public RasterFormat GetRawFormat() { return ImageFormatExtensions.ToImageKind(bitmap.RawFormat); }

    /// <summary>
    /// Gets pixel format that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public PixelFormat2 GetPixelFormat() { return PixelFormatExtensions.FromPixelFormat(bitmap.PixelFormat); }
    /// <summary>
    /// Gets palette that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public PaletteWrapper GetPalette() { return new PaletteWrapper(bitmap.Palette); }
    /// <summary>
    /// Sets palette that represents an Imaging bitmap initialized from another object.
    /// </summary>
    public void SetPalette(PaletteWrapper a) { bitmap.Palette = a.GetPalette(); }

    /// <summary>
    /// Rotates-flips an Imaging bitmap.
    /// </summary>
    public void RotateFlip(FlipRotation a) { bitmap.RotateFlip(RotateFlipExtensions.ToRotateFlipType(a)); }

    /// <summary>
    /// Gets pixel format size.
    /// </summary>
    public static int GetPixelFormatSize(PixelFormat2 a) { return Image.GetPixelFormatSize(PixelFormatExtensions.ToPixelFormat(a)); }
    /// <summary>
    /// Gets is alpha pixel format.
    /// </summary>
    public static bool HasAlphaPixelFormat(PixelFormat2 a) { return System.Drawing.Image.IsAlphaPixelFormat(PixelFormatExtensions.ToPixelFormat(a)); }

    /// <summary>
    /// Returns Cloned imaging bitmap.
    /// </summary>
    public BitmapWrapper CloneRegion(FloatRectangle a, PixelFormat2 b) { return new BitmapWrapper(bitmap.Clone(a.ToRectangleF(), PixelFormatExtensions.ToPixelFormat(b))); }
    /// <summary>
    /// Makes transparent an Imaging bitmap.
    /// </summary>
    public void MakeTransparent() { bitmap.MakeTransparent(); }
    /// <summary>
    /// Makes transparent an Imaging bitmap.
    /// </summary>
    public void MakeTransparent(DrawingColor a) { bitmap.MakeTransparent(a.ToColor()); }
    /// <summary>
    /// Returns imaging bitmap data after lock has been called.
    /// </summary>
    public BitmapDataWrapper LockBits(FloatRectangle a, LockModeKind b, PixelFormat2 c)
    {
        // Rectangle.Ceiling rounds every field up: (0.2, 0, 10.5, 4) locks (1, 0, 11, 4). Each
        // lock must be released by passing the returned wrapper to UnlockBits.
        Rectangle rect = Rectangle.Ceiling(a.ToRectangleF());
        return new BitmapDataWrapper(bitmap.LockBits(rect, ImageLockExtensions.ToLockMode(b), PixelFormatExtensions.ToPixelFormat(c)));
    }
    /// <summary>
    /// Unlocks Image Bitmap.
    /// </summary>
    public void UnlockBits(BitmapDataWrapper a) { bitmap.UnlockBits(a.GetData()); }
    /// <summary>
    /// Gets the colour of specified pixel form imaging bitmap.
    /// </summary>
    public DrawingColor GetPixel(int a, int b) { return new DrawingColor(bitmap.GetPixel(a, b)); }
    /// <summary>
    /// Sets the colour of specified pixel for imaging bitmap.
    /// </summary>
    public void SetPixel(int a, int b, DrawingColor c) { bitmap.SetPixel(a, b, c.ToColor()); }
    /// <summary>
    /// Sets bitmap resolution from image bitmap.
    /// </summary>
    public void SetResolution(float a, float b) { bitmap.SetResolution(a, b); }
}

/// <summary>
/// Represents a time unit converter.
/// </summary>
internal sealed class TimeUnitConverter : LengthBase
{
    /// <summary>
    /// The type of the unit.
    /// </summary>
    protected override LengthUnit2 GetDimension() { return LengthUnit2.Time; }
    /// <summary>
    /// The default scale.
    /// </summary>
    protected override int GetDefaultScale() { return 1; }
    /// <summary>
    /// The default unit of measurement.
    /// </summary>
    protected override CssUnit3 GetDefaultUnit() { return CssUnit3.Ms; }
    /// <summary>
    /// Indicates if the specified value is a valid value for this converter.
    /// </summary>
    public override bool IsValidUnit(CssUnit3 a) { return (a == CssUnit3.Ms || a == CssUnit3.S); }

    /// <summary>
    /// Converts the specified value from a specified unit type to another specified unit type.
    /// </summary>
    protected override double Convert(CssUnit3 a, CssUnit3 b, double c)
    {
        // Only the target unit is validated, so an invalid target throws even when it equals the
        // source.
        if (!IsValidUnit(b))
            throw new System.ArgumentException("Invalid time unit type is specified");

        if (a == b)
            return c;

        // Any source unit other than S is treated as milliseconds. For example, 2 s becomes 2000
        // ms and 1500 ms becomes 1.5 s.
        if (a == CssUnit3.S)
            return c * 1000;
        else
            return c / 1000;

    }
}

/// <summary>
/// Stream that transforms the bytes it reads or writes.
/// </summary>
internal sealed class TransformStream : System.IO.Stream
{
    private ByteTransform transform;
    private System.IO.Stream baseStream;
    private StreamMode mode;

    public TransformStream(System.IO.Stream stream, ByteTransform codingType, StreamMode codingMode)
    {
        transform = codingType;
        baseStream = stream;
        mode = codingMode;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (mode == StreamMode.Encode)
            throw new System.NotSupportedException(); // The Decode method is called in Read operation mode

        byte[] temp = new byte[count];

        int codedCount = baseStream.Read(temp, 0, count);
        // The result is copied back for codedCount bytes only. That relies on cqlp returning at
        // least as many bytes as it was given. When the base stream is at its end, codedCount is 0
        // and Read returns 0.
        byte[] codedBytes = transform.cqlp(temp, codedCount);

        for (int i = 0; i < codedCount; i++)
            buffer[offset + i] = codedBytes[i];

        return codedCount;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (mode == StreamMode.Decode)
            throw new System.NotSupportedException(); // The Encode method is called in Write operation mode

        // A zero-length write returns before the transform is called.
        if (count == 0)
            return;

        byte[] temp;
        // cqlq takes an array and a length starting at index 0, so a slice at a nonzero offset is
        // copied out first. At offset 0 the caller's own array is passed in.
        if (offset != 0)
        {
            temp = new byte[count];
            for (int i = 0; i < count; i++)
                temp[i] = buffer[offset + i];
        }
        else
            temp = buffer;

        // All of the transformed output is written, which may differ in length from count.
        byte[] codedBytes = transform.cqlq(temp, count);
        baseStream.Write(codedBytes, 0, codedBytes.Length);
    }

    /// <summary>
    /// Each instance works in one direction only. Encode mode allows only writing and Decode mode
    /// allows only reading.
    /// </summary>
    public override bool CanRead { get { return mode == StreamMode.Decode; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return mode == StreamMode.Encode; } }
    /// <summary>
    /// Write passes bytes straight to the base stream and nothing is buffered here. This Flush does
    /// not flush the base stream.
    /// </summary>
    public override void Flush() { }
    public override long Length { get { throw new System.NotSupportedException(); } }
    public override long Position { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }
    public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new System.NotSupportedException(); }
    public override void SetLength(long value) { throw new System.NotSupportedException(); }
}

/// <summary>
/// Sets a default black color on the current handler when none is set.
/// </summary>
internal sealed class NodeColorDefaulter : GuardedOperation
{
    protected override void Execute()
    {
        ElementNode6 node = GetContext() as ElementNode6;

        // The node's value is passed to the handler before the check. Black is written only when
        // caer() is still null afterwards, so an existing color is kept.
        GetCurrentHandler().cley(node.dhnx());

        if (GetCurrentHandler().clex())
        {
            if (GetCurrentHandler().clhd().caer() == null)
            {
                GetCurrentHandler().clhd().cafe(Color.Black);
            }
        }
    }
}

/// <summary>
/// Creates layout elements for rendering.
/// </summary>
internal sealed class ElementFactory2
{
    #region Fields (3) 

    protected StyledFont style;
    protected ColorValue6 brush;
    protected MeasureContext measureContext;

    #endregion Fields 

    #region Constructors (1) 

    public ElementFactory2(StyledFont page, ColorValue6 baseFontFamily, MeasureContext stylesCollection)
    {
        style = page;
        brush = baseFontFamily;
        measureContext = stylesCollection;
    }

    #endregion Constructors 

    #region Methods (12) 

    // Public Methods (12) 

    public TextRun3[] BreakLines(string source, BoxProvider destRect)
    {
        // Lines are laid out using the brush and style that are current at the time of the call.
        // SetBrush and SetStyle affect only later calls.
        return measureContext.caym().LayoutText(source, destRect.__n7180b148df5cc8e3dfd610bb().Width, brush, style);
    }

    public TextElement5 CreateSpan(Margins3 graphicsState, float paraRTL, BoxProvider rect)
    {
        return new TextElement5(rect.__n7180b148df5cc8e3dfd610bb().Width, graphicsState, paraRTL, measureContext);
    }

    public ImageElement3 CreateImage(System.Drawing.Image image, Margins3 graphicsState, BoxProvider rect)
    {
        return new ImageElement3(image, graphicsState);
    }

    public ShapeBuilder CreateRow(int startingPageNumber, Margins3 graphicsState, BoxProvider rect)
    {
        return new ShapeBuilder(rect.__n7180b148df5cc8e3dfd610bb().Width, graphicsState, startingPageNumber, measureContext);
    }

    public ListRowItem CreateColumn(int number, BoxProvider rect)
    {
        return new ListRowItem(rect.__n7180b148df5cc8e3dfd610bb().Width, Margins3.Zero(), number, measureContext);
    }

    public GroupElement CreateGroup(ListRowItem numberFragment)
    {
        // The item's width is split evenly by its index. For example, 300 wide with an index of 3
        // gives 100 per group.
        return new GroupElement(numberFragment.__n7180b148df5cc8e3dfd610bb().Width / numberFragment.GetIndex(), Margins3.Zero(), measureContext);
    }

    public SizedCollection CreateSizedCollection(System.Drawing.SizeF imageSize, Margins3 parentState)
    {
        return new SizedCollection(imageSize, parentState, measureContext);
    }

    public DrawableShape CreateParagraph(Margins3 graphicsState, BoxProvider rect)
    {
        return new DrawableShape(rect.__n7180b148df5cc8e3dfd610bb().Width, graphicsState, measureContext);
    }

    public ImageElement3 CreateImage(System.Drawing.Image image, Margins3 graphicsState)
    {
        return new ImageElement3(image, graphicsState);
    }

    public DocumentElement2 CreateDocument()
    {
        return new DocumentElement2();
    }

    public void SetBrush(ColorValue6 newFont)
    {
        brush = newFont;
    }

    public void SetStyle(StyledFont newColl)
    {
        style = newColl;
    }

    #endregion Methods 
}

/// <summary>
/// Converts length values to points.
/// </summary>
internal static class LengthConverter
{
    /// <summary>
    /// Horizontal dpi of Image class is used to coversion
    /// </summary>
    private static float dpiX = ReadDpiX();

    private static float ReadDpiX()
    {
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1, 1))
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
        {
            return graphics.DpiX;
        }
    }

    /// <summary>
    /// Results are in points, 72 per inch, despite the method name. baseValue is the em size in
    /// points.
    /// </summary>
    public static float ToPixels(LengthValue value, float baseValue)
    {
        // When grhp() is true, baseValue is returned and the unit is never consulted.
        if (value.grhp() == true)
            return baseValue;
        switch (value.grhn())
        {
            case LengthUnit.Pt:
                return value.grhl();
            case LengthUnit.Em:
                // 2em with a base of 12 gives 24, 1ex gives half the em value (6), and 50% gives
                // 6.
                return value.grhl() * baseValue;
            case LengthUnit.Ex:
                return (value.grhl() * baseValue) / 2.0f;
            case LengthUnit.Percents:
                return baseValue * (value.grhl() / 100.0f);
            case LengthUnit.Px:
                // Pixels use the display DPI read once at type initialisation. At 96 dpi, 96px
                // gives 72pt.
                return value.grhl() * 72.0f / dpiX;
            case LengthUnit.In:
                return value.grhl() * 72.0f;
            case LengthUnit.Cm:
                // 28.3464567 is 72 / 2.54 and 2.83464567 is 72 / 25.4, the number of points per
                // centimetre and per millimetre.
                return (float)(value.grhl() * 28.3464567);
            case LengthUnit.Mm:
                return (float)(value.grhl() * 2.83464567);
            case LengthUnit.Pc:
                return (float)(value.grhl() * 12.0f);
            // An unrecognised unit is read as points.
            default:
                return value.grhl();
        }
    }

    public static float ToPixels(LengthValue value)
    {
        // The default base is 12, so 1em gives 12pt.
        return ToPixels(value, 12f);
    }
}

/// <summary>
/// Holds a styled element resource.
/// </summary>
internal sealed class ResourceHolder2 : ChildNode4
{
    /// <summary>
    /// Dispose disposes only the resource held at that moment. A resource replaced through
    /// SetResource is not disposed by this holder.
    /// </summary>
    private StyledElement resource;
    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceHolder2"/> class.
    /// </summary>
    /// <param name="builder">The builder.</param>
    internal ResourceHolder2(StyledElement builder) : base(ItemKind.Resource)
    {
        resource = builder;
    }

    /// <summary>
    /// Gets the builder.
    /// </summary>
    /// <returns></returns>
    internal StyledElement GetResource() { return resource; }
    /// <summary>
    /// Sets the builder.
    /// </summary>
    /// <param name="builder">The Builder.</param>
    internal void SetResource(StyledElement builder) { resource = builder; }

    /// <summary>
    /// Disposes this instance.
    /// </summary>
    public override void Dispose() { resource.Dispose(); }
}

/// <summary>
/// Processes style parameters
/// </summary>
internal sealed class TextAttributeSet : OperandBase2
{
    #region Private fields
    /// <summary>
    /// -10 marks an operand as not set. ToString skips fields holding it and Apply's range checks
    /// exclude it, so a real value of -10 cannot be told apart from an unset one.
    /// </summary>
    private int pitch = -10;
    private float horizontalOffset = -10;
    private float verticalOffset = -10;
    private int spacing = -10;
    private int border = -10;
    private int tabIndex = -10;
    private bool italic = false;
    private bool bold = false;
    #endregion

    #region Pitch
    /// <summary>
    /// Returns the pitch
    /// </summary>
    public int GetPitch() { return pitch; }
    public void SetPitch(int value) { pitch = value; }
    #endregion

    #region Horizontal offset
    /// <summary>
    /// Returns the horizontal offset
    /// </summary>
    public float GetHorizontalOffset() { return horizontalOffset; }
    public void SetHorizontalOffset(float value) { horizontalOffset = value; }
    #endregion

    #region Vertical offset
    /// <summary>
    /// Returns the vertical offset
    /// </summary>
    public float GetVerticalOffset() { return verticalOffset; }
    public void SetVerticalOffset(float value) { verticalOffset = value; }
    #endregion

    #region Spacing and border
    /// <summary>
    /// Get spacing
    /// </summary>
    /// <returns></returns>
    public int GetSpacing() { return spacing; }
    /// <summary>
    /// Set spacing
    /// </summary>
    public void SetSpacing(int value)
    {
        spacing = value;
        UpdateItalic();
    }
    /// <summary>
    /// Get border
    /// </summary>
    /// <returns></returns>
    public int GetBorder() { return border; }
    /// <summary>
    /// Set border
    /// </summary>
    public void SetBorder(int value) { border = value; }
    #endregion

    #region Tab index
    /// <summary>
    /// Get tab index
    /// </summary>
    /// <returns></returns>
    public int GetTabIndex() { return tabIndex; }
    /// <summary>
    /// Set tab index
    /// </summary>
    public void SetTabIndex(int value) { tabIndex = value; }
    #endregion

    #region Italic
    /// <summary>
    /// Get italic flag
    /// </summary>
    /// <returns></returns>
    public bool GetItalic() { return italic; }
    /// <summary>
    /// Set italic flag
    /// </summary>
    public void SetItalic(bool value) { italic = value; }
    #endregion

    #region Bold
    /// <summary>
    /// Get bold flag
    /// </summary>
    /// <returns></returns>
    public bool GetBold() { return bold; }
    /// <summary>
    /// Set bold flag
    /// </summary>
    public void SetBold(bool value) { bold = value; }

    #endregion

    #region Public Methods
    /// <summary>
    /// Returns directive name
    /// </summary>
    public override String GetCode() { return "Tf"; }

    /// <summary>
    /// Add operands for current operator
    /// </summary>
    public override int Parse(String value)
    {
        __n6e0be28875c89128c361c521(value);
        // The first two characters are dropped before scanning. Input shorter than two characters
        // makes Substring throw.
        value = value.Substring(2);
        StringBuilder sb = new StringBuilder();

        // Digits, signs and dots are collected until a letter ends the operand, and any other
        // character is ignored. For example, "12p3.5v" sets pitch 12 and vertical offset 3.5.
        // Digits after the last letter are discarded.
        foreach (char ch in value.ToCharArray())
        {
            if (Char.IsLetter(ch))
            {
                // A letter that ParseOperand does not recognise still resets the buffer, so its
                // digits are lost.
                ParseOperand(ch, sb);
                sb = new StringBuilder();
            }
            else if (Char.IsDigit(ch) || ch == '-' || ch == '+' || ch == '.')
                sb.Append(ch);
        }

        // Parse always returns 0, whatever the input.
        return 0;
    }

    /// <summary>
    /// Writes directive and its operands
    /// </summary>
    public override void Apply(RenderContext2 pdfDoc)
    {
        // This step changes the field itself, so a later ToString writes the replacement index
        // rather than the parsed one. A pitch of 0 selects 4099 and any other pitch selects 16901,
        // but only when bhev finds nothing for an in-range index.
        if (this.tabIndex >= 0 && this.tabIndex < 65536 && CharsetMapper.bhev(this.tabIndex) == null)
            this.tabIndex = this.pitch == 0 ? 4099 : 16901;

        // defines text has bold and italic style
        int variants = 0;

        // The variants counter is built from these steps: 1 for a vertical offset in [0.25,
        // 999.75], 2 for bold or italic, and 4 for a tab index in [0, 65536). With offset 12, bold
        // and tab 0 it reaches 7 and the first call below is chosen. Without bold or italic, the
        // spacing and border checks can each add 2, so the total can reach 4 or more with no tab
        // index at all.
        if (this.verticalOffset >= 0.25f && this.verticalOffset <= 999.75f)
            variants++;

        if (this.italic || this.bold)
        {
            variants += 2;
        }
        else
        {
            if (this.spacing == 0 && pdfDoc.__n9d2a4e5a6794fd4f3a52b85c(this.bnxi).__naa4dd3af2abe4107a8a9f000())
                variants += 2;

            if (this.border == 0 && pdfDoc.__n9d2a4e5a6794fd4f3a52b85c(this.bnxi).__ne73b611d8ea632ef19d01891())
                variants += 2;
        }

        // Only a pitch of exactly 1 clears serif. The unset value -10 keeps serif on, and the
        // serif call below is made every time Apply runs.
        bool serif = true;
        if (this.pitch == 1)
            serif = false;

        // The sentinel -10 falls outside this range and every other range tested in Apply, so
        // operands that were never set add nothing and are not applied.
        if (this.tabIndex >= 0 && this.tabIndex < 65536)
            variants += 4;

        // The branch order matters: any total above 4 goes to the combined call, and the calls
        // below each receive only the operands their total implies. A total of 0 calls nothing
        // here.
        if (variants > 4)
            pdfDoc.__n6cd3a20b99d8b1e976480efa().__n59b6cb57b1500848d1ae5191(CharsetMapper.bhev(this.tabIndex), this.bold, this.italic, (int)this.verticalOffset, serif, this.__n3f0a704f0ec5a36df3912f20());
        else if (variants == 4)
            pdfDoc.__n6cd3a20b99d8b1e976480efa().__n70eedf2e02afc7ce262ca871(CharsetMapper.bhev(this.tabIndex), this.__n3f0a704f0ec5a36df3912f20());
        else if (variants == 3)
            pdfDoc.__n6cd3a20b99d8b1e976480efa().__n1d169b2529c2128d86088a5c(this.italic, this.bold, this.verticalOffset, this.__n3f0a704f0ec5a36df3912f20());
        else if (variants == 2)
            pdfDoc.__n6cd3a20b99d8b1e976480efa().__n3cb8569b33affa04ceb51462(this.italic, this.bold, this.__n3f0a704f0ec5a36df3912f20());
        else if (variants == 1)
            pdfDoc.__n6cd3a20b99d8b1e976480efa().__n5e63f46f804df965bb544b80(this.verticalOffset, this.__n3f0a704f0ec5a36df3912f20());

        pdfDoc.__n6cd3a20b99d8b1e976480efa().__n1b37ceb13acedd53238d0449(serif, this.__n3f0a704f0ec5a36df3912f20());

        if (this.horizontalOffset >= 0.1f && this.horizontalOffset <= 576)
            pdfDoc.__n6cd3a20b99d8b1e976480efa().__naf0dcb558f85b1d0261733a3(this.horizontalOffset, this.__n3f0a704f0ec5a36df3912f20());

        if (this.border >= -7 && this.border <= 7)
            pdfDoc.__n6cd3a20b99d8b1e976480efa().__nc123b52dc6a4415e16a66b12(this.border, this.__n3f0a704f0ec5a36df3912f20());
    }

    /// <summary>
    /// Returns directive and its operands as string with using formats
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(ValueBase3.bmms);
        sb.Append(base.bnxi ? StringTable5.Lookup(-844201410) : StringTable5.Lookup(-844201275));

        // Operands are written in the fixed order p, h, v, s, b, T. Italic and bold are not
        // written, so Parse has to derive them again from s and b.
        if (this.pitch != -10)     // add operands
        {
            sb.Append(this.pitch);
            sb.Append('p');
        }

        if (this.horizontalOffset != -10)
        {
            String value = this.__n7504658cfab83d4f65d4ef0a(this.horizontalOffset, ValueBase3.bmmt);
            sb.Append(value);
            sb.Append('h');
        }

        if (this.verticalOffset != -10)
        {
            String value = this.__n7504658cfab83d4f65d4ef0a(this.verticalOffset, ValueBase3.bmmt);
            sb.Append(value);
            sb.Append('v');
        }

        if (this.spacing != -10)
        {
            sb.Append(this.spacing);
            sb.Append('s');
        }

        if (this.border != -10)
        {
            sb.Append(this.border);
            sb.Append('b');
        }

        if (this.tabIndex != -10)
        {
            sb.Append(this.tabIndex);
            sb.Append('T');
        }

        // Only the final character is uppercased, so "12p3.5v" becomes "12p3.5V". The count of 1
        // in Replace keeps earlier occurrences of the same letter unchanged.
        char ch = sb[sb.Length - 1];
        if (Char.IsLower(ch))
            sb.Replace(ch, Char.ToUpper(ch), sb.Length - 1, 1);

        return sb.ToString();
    }
    #endregion

    #region private functions

    /// <summary>
    /// get operands from string
    /// </summary>
    private void ParseOperand(char operand, StringBuilder sb)
    {
        // Operand letters are matched in either case, which lets text from ToString, with its last
        // letter uppercased, parse back. A letter with no digits before it sets the value to 0.
        if (operand == 'P' || operand == 'p')
        {
            if (sb.Length == 0)
                this.pitch = 0;
            else
                this.pitch = Int32.Parse(sb.ToString());
        }
        else if (operand == 'H' || operand == 'h')
        {
            if (sb.Length == 0)
                this.horizontalOffset = 0f;
            else
                this.horizontalOffset = Single.Parse(sb.ToString(), ValueBase3.bmmv);
        }
        else if (operand == 'V' || operand == 'v')
        {
            if (sb.Length == 0)
                this.verticalOffset = 0f;
            else
                this.verticalOffset = Single.Parse(sb.ToString(), ValueBase3.bmmv);
        }
        else if (operand == 'S' || operand == 's')
        {
            if (sb.Length == 0)
                this.spacing = 0;
            else
                this.spacing = Int32.Parse(sb.ToString());

            this.UpdateItalic();
        }
        else if (operand == 'B' || operand == 'b')
        {
            if (sb.Length == 0)
                this.border = 0;
            else
            {
                this.border = Int32.Parse(sb.ToString());
            }
            // Only borders 1 to 7 set bold. Nothing in this class clears bold again, so a later
            // border outside that range leaves it set.
            if (this.border > 0 && this.border < 8)
            {
                bold = true;
            }

        }
        else if (operand == 'T' || operand == 't')
        {
            if (sb.Length == 0)
                this.tabIndex = 0;
            else
                this.tabIndex = Int32.Parse(sb.ToString());
        }
    }
    /// <summary>
    /// set italic flag from the spacing value
    /// </summary>
    private void UpdateItalic()
    {
        // Spacing 1 or 5 turns italic on, and other values leave it unchanged. SetSpacing calls
        // this too, so setting spacing in code behaves the same as parsing it.
        switch (this.spacing)
        {
            case 1:
            case 5:
                this.italic = true;
                break;
        }
    }

    #endregion
}
