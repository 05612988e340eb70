/*
 * Pairs a StyledFont descriptor with a GDI+ Font and a Matrix so text can be measured and turned
 * into scaled glyph outlines. The descriptor and Font are not serialized. GetObjectData writes
 * name, encoding, size, style, transform and the embedded flag. The serialization constructor
 * rebuilds the descriptor from those values and then recreates the Font. The size and transform
 * variants copy the transform but share one Font object. All instances share one static
 * StringFormat and one TemporaryFontLoader.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing;

[Serializable]	
internal sealed class TransformedFont : ISerializable
{
    /// <summary>
    /// Copy of GenericTypographic that also measures trailing spaces, used only by CreateGlyphPath.
    /// </summary>
    static readonly StringFormat typographicFormat;
    /// <summary>
    /// Shared by every instance; ResetCache swaps it for a new one.
    /// </summary>
    static TemporaryFontLoader fontLoader;

    static TransformedFont() { 
        typographicFormat = new StringFormat(StringFormat.GenericTypographic);
        fontLoader = new TemporaryFontLoader();
        typographicFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
    }

	/// <summary>
	/// The descriptor and font are skipped by serialization and rebuilt in the SerializationInfo
	/// constructor.
	/// </summary>
	[NonSerialized]
	private StyledFont descriptor;

	[NonSerialized]
	private Font font;

	/// <summary>
	/// Matrix.Elements is m11, m12, m21, m22, dx, dy. Only [0] and [3] are read here, as absolute
	/// values, so a mirrored matrix still gives positive sizes.
	/// </summary>
	private Matrix transform = new Matrix();

	private bool isEmbedded;

	public TransformedFont(StyledFont descriptor, bool isEmbedded)
	{
		this.descriptor = descriptor;
		this.isEmbedded = isEmbedded;
		this.InitializeFont();
	}

	/// <summary>
	/// InitializeFont is not called, isEmbedded is false and the transform is identity.
	/// </summary>
	public TransformedFont(Font font, StyledFont descriptor)
	{
		this.descriptor = descriptor;
		this.font = font;
	}

    public TransformedFont(SerializationInfo info, StreamingContext context)
    {
        transform = new Matrix();
        float[] elements;
        string fontName = (string)info.GetValue("fontName", typeof(string));
        float size;
        int style;
        string encoding = (string)info.GetValue("Encoding", typeof(string));
        size = (float)info.GetValue("Size", typeof(float));
        style = (int)info.GetValue("style", typeof(int));
        isEmbedded = (bool)info.GetValue("isFontEmbedded", typeof(bool));
        elements = (float[])info.GetValue("Transform", typeof(float[]));
        // Needs the six elements that GetObjectData stored under "Transform".
        transform = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
        this.descriptor = FontManager.GetInstance().CreateFont(fontName, size, (FontStyle)style, (string)null);
        // An embedded font whose name FontManager did not return as asked, other than "WingDings",
        // is rebuilt from the FontCache5 entry keyed by the stored encoding.
        if (isEmbedded && !fontName.Equals(descriptor.FontName()) && !fontName.Equals("WingDings"))
        {
            FontData2 fontData = FontCache5.GetCachedFont(encoding);
            descriptor = new StyledFont(size, (FontStyle)style, fontData);
        }
        InitializeFont();
    }
    private void InitializeFont()
    {
        try
        {
            if (isEmbedded)
            {
                this.LoadFromFamily(descriptor);
            }
            else
            {
                // GDI+ substitutes another family for a name that is not installed, so the
                // family-name check below catches that and loads through fontLoader.
                this.font = new Font(descriptor.FontName(), 1f, descriptor.Style(), GraphicsUnit.Point);

                if (!this.font.FontFamily.Name.Equals(this.descriptor.FontName()))
                {
                    this.LoadFromFamily(descriptor);
                }
            }
        }
        catch (System.Exception) { }

    }

	#region ISerializable Members

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
        info.AddValue("fontName", (object)this.descriptor.FontName(), typeof(string));
        info.AddValue("Encoding", (object)descriptor.Font().crxi(), typeof(string));
        info.AddValue("Size", (object)this.descriptor.Size(), typeof(float));
        info.AddValue("style", (object)(int)this.descriptor.Style(), typeof(int));
        info.AddValue("Transform", (object)this.transform.Elements, typeof(float[]));
        info.AddValue("isFontEmbedded", (object)this.isEmbedded, typeof(bool));
	}

	#endregion

	private void LoadFromFamily(StyledFont styledFont)
	{
		FontFamily family = fontLoader.GetFontFamily(styledFont);
        Font fallback = new Font(family, 1f, styledFont.Style());
        // The old Font is disposed before it is replaced.
        this.font?.Dispose();
        this.font = fallback;

	}

    public StyledFont GetDescriptor()
	{
		return this.descriptor;
	}

    public void SetDescriptor(StyledFont value)
	{
		this.descriptor = value;
	}

    public Matrix GetTransform()
	{
		return this.transform;
	}

    public void SetTransform(Matrix value)
	{
		this.transform = value;
	}

    public TransformedFont WithSize(float size)
	{
		return this.CloneWithSize(size);
	}

    public TransformedFont WithStyle(FontStyle style)
	{
		// Only name, size and style go to FontManager; this instance's transform is not passed.
		return FontManager.GetInstance().bdnn(this.descriptor.FontName(), this.descriptor.Size(), style);
	}

    public TransformedFont WithSizeAndStyle(float size, FontStyle style)
	{
		return FontManager.GetInstance().bdnn(this.descriptor.FontName(), size, style);
	}

    public TransformedFont WithTransform(Matrix matrix)
	{
		// The clone gets a separate copy of the transform before it is swapped for the given
		// matrix.
		TransformedFont clone = this.CloneWithSize(this.descriptor.Size());
        clone.SetTransform(matrix);
        return clone;
	}

    public Font GetFont()
	{
		return this.font;
	}

    public void SetFont(Font value)
	{
		this.font = value;
	}

    public float GetCharWidth(char c)
	{
		// For example, a descriptor width of 10 with m11 = -2 gives 20.
		return this.descriptor.GetCharWidth(c) * System.Math.Abs(this.transform.Elements[0]);
	}

    public float GetVerticalScale()
	{
		return System.Math.Abs(this.transform.Elements[3]);
	}

    public GraphicsPath CreateGlyphPath(char c, float x, float y)
	{
		GraphicsPath path = new GraphicsPath();
		path.AddString(new string(c, 1), this.font.FontFamily, (int)this.font.Style, this.font.SizeInPoints, new PointF(), typographicFormat);
	
        float scale = System.Math.Abs(this.transform.Elements[3]);

		// For example, size 12, crxp() 1000, cryq() 800 and scale 2 give ratio 0.012 and offset
		// 800 × 0.024 / 12 = 1.6. A crxp() above 2048 forces ratio to 1.
		float ratio = (this.descriptor.Size() / (float)this.descriptor.Font().crxp());
		if (this.descriptor.Font().crxp() > 2048)
		{
			ratio = 1;
		}

		float offset = this.descriptor.Font().cryq() * (ratio * scale / this.descriptor.Size());
		// The order matters: scale and flip y first, then shift by offset in the scaled units, and
		// then move to x, y.
		path.Transform(new Matrix(scale, 0f, 0f, -scale, 0f, 0f));
		path.Transform(new Matrix(1f, 0f, 0f, 1f, 0f, offset));
		path.Transform(new Matrix(1f, 0f, 0f, 1f, x, y));
		return path;
	}

	internal bool IsFromFamily()
	{
		return this.isEmbedded;
	}

	private TransformedFont CloneWithSize(float size)
	{
		// The constructor runs InitializeFont and makes its own Font. That Font is disposed and
		// replaced by this.font, so both instances share one Font, and disposing it through either
		// one affects the other.
		TransformedFont clone = new TransformedFont(new StyledFont(size, this.descriptor.Style(), this.descriptor.Font()), this.isEmbedded);
		clone.SetTransform(this.transform.Clone());
		clone.font?.Dispose();
		clone.SetFont(this.font);
		return clone;
	}

    internal TransformedFont CloneAtCurrentSize()
    {
        return CloneWithSize(descriptor.Size());
    }

    internal static void ResetCache()
    {
        // The old loader is disposed, and all later LoadFromFamily calls use the new one.
        fontLoader.Dispose();
        fontLoader = new TemporaryFontLoader();
    }
}
