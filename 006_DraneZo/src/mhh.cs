/*
 * Holds several small internal types that share no state with each other. One is a keyed bag of
 * eleven numeric entries, and another checks a document's meta elements and reports the ones whose
 * content does not take a "0;text" form. One is a drawing command that carries a character shear
 * point, and one is a three-color palette. The most involved is an abstract bitmap row processor:
 * LockBitmaps, then ReadRow and ProcessPixel for each pixel, which hands results to the subclass's
 * WritePixel, then WriteRow and UnlockBitmaps. The last is an eagerly built singleton provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

internal sealed class ConfigPropertyBag : PdfDocumentWriter, IStyleContainer, IAttributeMap2, IPropertyDictionary, IDomNode, IPropertyNode, IEnumerable<KeyValuePair<string, IDomNode>>, IEnumerable
{
    /// <summary>
    /// Each of the eleven integers b through l is wrapped by ColorSpaceFactory.CreateNumber and
    /// stored in slots 1 to 11 in order, so a freshly built bag has an entry in every slot.
    /// </summary>
    internal ConfigPropertyBag(IAttributeMap2 a, int b, int c, int d, int e, int f, int g, int h, int i, int j, int k, int l) : base(a)
    {
        SetSlot1(ColorSpaceFactory.CreateNumber(b));
        SetSlot2(ColorSpaceFactory.CreateNumber(c));
        SetSlot3(ColorSpaceFactory.CreateNumber(d));
        SetSlot4(ColorSpaceFactory.CreateNumber(e));
        SetSlot5(ColorSpaceFactory.CreateNumber(f));
        SetSlot6(ColorSpaceFactory.CreateNumber(g));
        SetSlot7(ColorSpaceFactory.CreateNumber(h));
        SetSlot8(ColorSpaceFactory.CreateNumber(i));
        SetSlot9(ColorSpaceFactory.CreateNumber(j));
        SetSlot10(ColorSpaceFactory.CreateNumber(k));
        SetSlot11(ColorSpaceFactory.CreateNumber(l));
    }

    /// <summary>
    /// Checks HasEntry first, so a missing key yields null instead of reaching GetEntry; slots 2 to
    /// 11 read through this.
    /// </summary>
    private INumericValue2 GetOptionalValue(string a)
    {
        if (HasEntry(a))
        {
            return GetEntry(a).GetBaseUri();
        }

        return null;
    }

    /// <summary>
    /// Unlike the other getters, slot 1 calls GetEntry with no HasEntry check, so its entry is
    /// treated as required.
    /// </summary>
    public INumericValue2 GetSlot1()
    {
        return GetEntry(StringTable2.GetString2(2122171095)).GetBaseUri();
    }

    public void SetSlot1(INumericValue2 a)
    {
        // The value is stored through a cast to IDomNode, so an argument that is not also an
        // IDomNode throws InvalidCastException here.
        SetEntry(StringTable2.GetString2(2122171095), (IDomNode)a);
    }

    public INumericValue2 GetSlot2()
    {
        return GetOptionalValue(StringTable2.GetString2(2122171103));
    }

    public void SetSlot2(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122171103), (IDomNode)a);
    }

    public INumericValue2 GetSlot3()
    {
        return GetOptionalValue(StringTable2.GetString2(2122171111));
    }

    public void SetSlot3(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122171111), (IDomNode)a);
    }

    public INumericValue2 GetSlot4()
    {
        return GetOptionalValue(StringTable2.GetString2(2122285558));
    }

    public void SetSlot4(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122285558), (IDomNode)a);
    }

    public INumericValue2 GetSlot5()
    {
        return GetOptionalValue(StringTable2.GetString2(2122171071));
    }

    public void SetSlot5(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122171071), (IDomNode)a);
    }

    public INumericValue2 GetSlot6()
    {
        return GetOptionalValue(StringTable2.GetString2(2122171087));
    }

    public void SetSlot6(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122171087), (IDomNode)a);
    }

    public INumericValue2 GetSlot7()
    {
        return GetOptionalValue(StringTable2.GetString2(2122288876));
    }

    public void SetSlot7(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122288876), (IDomNode)a);
    }

    public INumericValue2 GetSlot8()
    {
        return GetOptionalValue(StringTable2.GetString2(2122171063));
    }

    public void SetSlot8(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122171063), (IDomNode)a);
    }

    public INumericValue2 GetSlot9()
    {
        return GetOptionalValue(StringTable2.GetString2(2122171023));
    }

    public void SetSlot9(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122171023), (IDomNode)a);
    }

    public INumericValue2 GetSlot10()
    {
        return GetOptionalValue(StringTable2.GetString2(2122281731));
    }

    public void SetSlot10(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122281731), (IDomNode)a);
    }

    public INumericValue2 GetSlot11()
    {
        return GetOptionalValue(StringTable2.GetString2(2122285373));
    }

    public void SetSlot11(INumericValue2 a)
    {
        SetEntry(StringTable2.GetString2(2122285373), (IDomNode)a);
    }
}

internal sealed class RecordFilter2 : CatalogBase, IElementProvider
{
    /// <summary>
    /// The base receives two table strings, and the constructor then sets a description and a
    /// single keyword.
    /// </summary>
    public RecordFilter2() : base(StringTable2.GetString2(2122065745), StringTable2.GetString2(2122065755))
    {
        SetDescription(StringTable2.GetString2(2122065742));
        SetKeywords(new string[] { StringTable2.GetString2(2122277433) });
    }

    /// <summary>
    /// Reports every meta element found under the table-string selector unless its content parses
    /// as a zero count followed by non-blank text.
    /// </summary>
    internal override IList<ColumnItem> SelectVisibleRecords(DocumentContext2 a)
    {
        List<ColumnItem> b = new List<ColumnItem>();
        foreach (MetaElement c in from k in (IEnumerable<SourceItem>)a.FindElements(StringTable2.GetString2(2122065727)) select k as MetaElement)
        {
            bool d = false;
            // Both ';' and ',' act as separators, so "0;x" and "0,x" split the same way.
            string[] e = c.Content.Split(new char[] { ';', ',' });
            int f;
            // Only content with exactly two parts and an integer first part can pass; for example,
            // "abc" or "0;a;b" is reported.
            if (e.Count() == 2 && int.TryParse(e[0], out f))
            {
                // For example, "0;next" passes if the second part is still non-empty after the two
                // table strings are removed and it is trimmed, while "5;next" is reported because
                // f is 5.
                d = f == 0 && e[1].Replace(StringTable2.GetString2(2122065905), string.Empty).Replace(StringTable2.GetString2(2122244994), string.Empty).Trim().Length > 0;
            }

            if (!d)
            {
                // Each reported element gets one ColumnItem that carries this rule's severity.
                b.Add(new ColumnItem(this, GetSeverity(), new ElementEntry(c)));
            }
        }

        return b;
    }
}

internal sealed class ShearElement : CommandBase3
{
    /// <summary>
    /// Stays null until Attach sees a CharShear attribute or SetShearPoint is called, and Draw then
    /// does nothing.
    /// </summary>
    private AttributeNode2 shearPoint;

    public override void Draw(IOutputBuffer a)
    {
        if (shearPoint != null)
        {
            // The first two floats of the attribute become the shear's x and y.
            float[] b = GetFloats(shearPoint);
            PointF c = new PointF(b[0], b[1]);
            ((IPdfWriter)a).GetStream().SetCharShear(c);
        }
    }

    public override string GetName()
    {
        return GetCommandName(102);
    }

    /// <summary>
    /// The attribute is emitted before command code 102, the same code GetName resolves.
    /// </summary>
    public override void Write(Emitter a)
    {
        WriteAttribute(shearPoint, a);
        a.WriteCommand(102);
    }

    protected internal override void Attach(AttributeNode2 a)
    {
        // Any other attribute is ignored, and a later CharShear replaces an earlier one.
        if (a.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.CharShear)
        {
            shearPoint = a;
        }
    }

    public AttributeNode2 GetShearPoint()
    {
        return shearPoint;
    }

    public void SetShearPoint(AttributeNode2 a)
    {
        shearPoint = a;
    }
}

internal abstract class MaskedBitmapReader
{
    /// <summary>
    /// isMasked is rewritten by every ReadRow, so ProcessPixel applies the mask state of the row
    /// read most recently.
    /// </summary>
    protected bool isModified;
    private int height;
    private int width;
    private int resolution;
    private Bitmap bitmap;
    private readonly PixelFormat pixelFormat;
    private BitmapData bitmapData;
    private BitmapData maskData;
    protected bool isMasked;
    private int maskHeight;
    private int maskWidth;
    /// <summary>
    /// Factors that map a destination column or row to a mask column or row; a value of 1 means the
    /// coordinates are used unchanged.
    /// </summary>
    private double scaleX;
    private double scaleY;
    private int maskRow;
    private int currentRow;
    private IReaderSource maskSource;
    private IMatrixSource2 softMask;
    protected IReaderWriter overlay;
    private byte[] matte;
    protected bool isLocked;
    protected byte minValue;
    protected byte maxValue;
    /// <summary>
    /// Held only for callers through GetOffset and SetOffset; nothing here reads it.
    /// </summary>
    internal long offset;

    /// <summary>
    /// Scratch space for matte-corrected pixels, overwritten on each call, so WritePixel must use
    /// it before the next pixel is processed.
    /// </summary>
    private byte[] pixelBuffer = new byte[4];

    /// <summary>
    /// Width comes first (a) and height second (b). The mask size is taken from maskSource when
    /// present, and softMask is only consulted otherwise.
    /// </summary>
    public MaskedBitmapReader(int a, int b, int c, PixelFormat d, IReaderSource e, IMatrixSource2 f, IReaderWriter g, double h, double i)
    {
        height = b;
        width = a;
        resolution = c;
        pixelFormat = d;
        maskSource = e;
        overlay = g;
        softMask = f;
        scaleX = h;
        scaleY = i;
        if (maskSource != null)
        {
            maskHeight = maskSource.GetReader().GetBitmap().Height;
            maskWidth = maskSource.GetReader().GetBitmap().Width;
        }
        else
        {
            if (softMask != null)
            {
                maskHeight = softMask.GetMatrix().GetBitmap().Height;
                maskWidth = softMask.GetMatrix().GetBitmap().Width;
                if (softMask.GetWeights() != null)
                {
                    matte = new byte[softMask.GetWeights().Length];
                    for (int j = 0; j < softMask.GetWeights().Length; j++)
                    {
                        // Weights are expected as fractions and become bytes by truncation, so a
                        // weight of 0.5 gives 127.
                        matte[j] = (byte)(softMask.GetWeights()[j] * 255d);
                    }
                }
            }
        }
    }

    public long GetOffset()
    {
        return offset;
    }

    public void SetOffset(long a)
    {
        offset = a;
    }

    public int GetHeight()
    {
        return height;
    }

    public int GetWidth()
    {
        return width;
    }

    /// <summary>
    /// The bitmap is created lazily on first access with the given resolution on both axes, and
    /// later calls return the same instance.
    /// </summary>
    public Bitmap GetBitmap()
    {
        if (bitmap == null)
        {
            bitmap = CreateBitmap();
            bitmap.SetResolution((float)resolution, (float)resolution);
        }

        return bitmap;
    }

    public void SetBitmap(Bitmap a)
    {
        bitmap = a;
    }

    public PixelFormat GetPixelFormat()
    {
        return pixelFormat;
    }

    public BitmapData GetLockedData()
    {
        return bitmapData;
    }

    protected virtual bool HasNoOverlay()
    {
        return !isMasked && overlay == null;
    }

    public static bool GetBit(int a, byte[] b)
    {
        // Bits are numbered from the most significant bit of each byte; for example, a = 10 reads
        // byte 1 with mask 128 >> 2 = 32.
        int c = a >> 3;
        byte d = b[c];
        byte e = (byte)(128 >> (a & 7));
        return (d & e) != 0;
    }

    /// <summary>
    /// a is the column, b the source pixel bytes, c the destination row and d the mask row. e is
    /// the alpha used when no mask applies, and it is replaced by the soft-mask byte.
    /// </summary>
    protected void ProcessPixel(int a, byte[] b, byte[] c, byte[] d, byte e)
    {
        if (isMasked)
        {
            // With scaleX 0.5, column 9 reads mask column 4, and the result is clamped to the last
            // mask column.
            int f = scaleX == 1 ? a : System.Math.Min((int)(a * scaleX), maskWidth - 1);
            if (maskSource != null)
            {
                // A hard mask writes the pixel fully opaque where the bit is set, and it makes no
                // write at all where the bit is clear.
                if (GetBit(f, d))
                {
                    WritePixel(a, 255, b, c);
                }
            }
            else
            {
                if (softMask != null)
                {
                    e = d[f];
                    if (matte != null)
                    {
                        if (e != 0)
                        {
                            // The straight alpha e divides out the matte blend, (c*255 - m*255 +
                            // e*m) / e, and the result is clamped to a byte. With m = 0, e = 128
                            // and c = 100 this gives 25500 / 128 = 199. Each channel uses its own
                            // matte entry when there is one.
                            byte m1 = matte[System.Math.Min(1, matte.Length - 1)];
                            byte m2 = matte[System.Math.Min(2, matte.Length - 1)];
                            pixelBuffer[0] = (byte)CharTests.ClampToByte((b[0]*255 - matte[0]*255 + e*matte[0])/e);
                            pixelBuffer[1] = (byte)CharTests.ClampToByte((b[1]*255 - m1*255 + e*m1)/e);
                            pixelBuffer[2] = (byte)CharTests.ClampToByte((b[2]*255 - m2*255 + e*m2)/e);
                        }
                        else
                        {
                            // A zero alpha zeroes the color, which also avoids dividing by e.
                            pixelBuffer[0] = 0;
                            pixelBuffer[1] = 0;
                            pixelBuffer[2] = 0;
                        }

                        pixelBuffer[3] = e;
                        WritePixel(a, e, pixelBuffer, c);
                    }
                    else
                    {
                        // Without a matte, the soft-mask byte becomes the alpha and the color is
                        // passed through untouched.
                        WritePixel(a, e, b, c);
                    }
                }
            }
        }
        else
        {
            WritePixel(a, e, b, c);
        }
    }

    protected Bitmap CreateBitmap()
    {
        return ProcessingLock.CreateBitmap(GetWidth(), GetHeight(), GetPixelFormat());
    }

    /// <summary>
    /// Must run before ReadRow and WriteRow, because both depend on the locked data. The mask is
    /// locked read-only in its own pixel format.
    /// </summary>
    public void LockBitmaps()
    {
        bitmapData = GetBitmap().LockBits(new Rectangle(0, 0, GetBitmap().Width, GetBitmap().Height), ImageLockMode.WriteOnly, GetPixelFormat());
        if (maskSource != null)
        {
            maskData = maskSource.GetReader().GetBitmap().LockBits(new Rectangle(0, 0, maskSource.GetReader().GetWidth(), maskSource.GetReader().GetHeight()), ImageLockMode.ReadOnly, maskSource.GetReader().GetBitmap().PixelFormat);
        }
        else
        {
            if (softMask != null)
            {
                maskData = softMask.GetMatrix().GetBitmap().LockBits(new Rectangle(0, 0, softMask.GetMatrix().GetWidth(), softMask.GetMatrix().GetHeight()), ImageLockMode.ReadOnly, softMask.GetMatrix().GetBitmap().PixelFormat);
            }
        }
    }

    /// <summary>
    /// Returns copies of the rows, and c stays null when the row is not masked. For example, with
    /// scaleY 0.5 and a mask 100 rows high, row 150 maps to mask row 75.
    /// </summary>
    public void ReadRow(int a, out byte[] b, out byte[] c)
    {
        c = null;
        currentRow = a;
        if (maskData != null)
        {
            // Rows that fall below the mask's height even after scaling are processed unmasked.
            // isMasked is reset on every call, so it always reflects the last row read.
            if (a < maskHeight || (int)(a * scaleY) < maskHeight)
            {
                isMasked = true;
                maskRow = scaleY == 1 ? a : System.Math.Min((int)(a * scaleY), maskHeight - 1);
                c = CopyRow(maskData, maskRow);
            }
            else
            {
                isMasked = false;
            }
        }
        else
        {
            isMasked = false;
        }

        b = CopyRow(bitmapData, a);
    }

    public byte[] CopyRow(BitmapData a, int b)
    {
        byte[] c = new byte[a.Stride];
        BitmapRows.Copy(a, c, b);
        return c;
    }

    /// <summary>
    /// Writes to the row given by the last ReadRow, so each WriteRow must follow the ReadRow for
    /// the same row.
    /// </summary>
    public void WriteRow(byte[] a)
    {
        BitmapRows.Copy(a, bitmapData, currentRow);
    }

    protected abstract void WritePixel(int a, byte b, byte[] c, byte[] d);

    /// <summary>
    /// Chooses the mask bitmap by the same precedence as LockBitmaps, so the bitmap that was locked
    /// is the one unlocked.
    /// </summary>
    public void UnlockBitmaps()
    {
        GetBitmap().UnlockBits(bitmapData);
        if (maskSource != null)
        {
            maskSource.GetReader().GetBitmap().UnlockBits(maskData);
        }
        else
        {
            if (softMask != null)
            {
                softMask.GetMatrix().GetBitmap().UnlockBits(maskData);
            }
        }
    }
}

internal sealed class ColorPalette2 : PaletteBase
{
    private RgbColor[] colors;
    /// <summary>
    /// GetChannelCount returns this fixed value whatever the length of the colors array.
    /// </summary>
    private readonly int channelCount = 2;

    public ColorPalette2()
    {
        Initialize();
    }

    private void Initialize()
    {
        // The defaults are white, cyan and magenta.
        colors = new RgbColor[] { new RgbColor(255, 255, 255), new RgbColor(0, 255, 255), new RgbColor(255, 0, 255) };
    }

    public override RgbColor[] GetColors()
    {
        return colors;
    }

    public override void SetColors(RgbColor[] a)
    {
        // Stores the caller's array reference as it is, without copying it.
        colors = a;
    }

    public override int GetChannelCount()
    {
        return channelCount;
    }

    /// <summary>
    /// Starts from a palette with default colors, and CopyTo then carries this palette's state onto
    /// it.
    /// </summary>
    public override object Clone()
    {
        PaletteBase a = new ColorPalette2();
        CopyTo(a);
        return a;
    }
}

internal sealed class DefaultInstanceProvider : SingletonBase<DefaultInstance>
{
    /// <summary>
    /// Built once during static initialization, so every GetInstance call returns the same object.
    /// </summary>
    private static readonly DefaultInstanceProvider instance = new DefaultInstanceProvider();
    public static DefaultInstanceProvider GetInstance() => instance;
}
