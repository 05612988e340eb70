/*
 * Holds one fill description read from binary input and turns it into a GDI+ Brush. Each Read
 * method loads a different layout: a short-based legacy one, two extended ones that start with an
 * identifier, and image forms that set the kind to 240 and keep a Bitmap. CreateBrush switches on
 * the kind and stores the brush it builds in a field. ShapeFormat4 picks this object from its
 * element table by the kind 1 that qmj reports, and sets the back color before asking for a brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
internal sealed class FillFormat4 : FormatElement
{
    private uint identifier;
    private FillStyle fillKind = (FillStyle)0;
    private Color foreColor = Color.White;
    /// <summary>
    /// Only the hatch brush uses the back color. No Read method loads it; it arrives through
    /// SetBackColor.
    /// </summary>
    private Color backColor = Color.Empty;
    private HatchKind hatchStyle = (HatchKind)0;
    private Brush brush;
    private Image image;
    private WrapMode wrapMode = WrapMode.Tile;
    internal void ReadLegacy(BinaryInput input)
    {
        this.fillKind = (FillStyle)input.ReadInt16();
        this.foreColor = input.vdr();
        this.hatchStyle = (HatchKind)input.ReadInt16();
    }
    internal void ReadImage(BinaryInput input)
    {
        this.fillKind = (FillStyle)240;
        this.wrapMode = WrapMode.Tile;
        // "as Bitmap" yields null when the decoded image is not a Bitmap, and CreateBrush then
        // returns null for this fill.
        this.image = (Image.FromStream(input.BaseStream) as Bitmap);
    }
    internal void ReadImageRemaining(BinaryInput input)
    {
        this.fillKind = (FillStyle)240;
        this.wrapMode = WrapMode.Tile;
        // Everything from the current position to the end of the stream is passed on as image
        // data.
        int remaining = (int)(input.BaseStream.Length - input.BaseStream.Position);
        this.image = ImageFormatHelper.ReadBitmap(input, remaining);
    }
    internal void ReadExtended(ExtendedBinaryInput input)
    {
        this.identifier = input.ReadUInt32();
        this.fillKind = (FillStyle)((int)input.ReadUInt32());
        this.foreColor = input.avkd();
        this.hatchStyle = (HatchKind)input.ReadInt32();
    }
    internal void ReadExtendedImage(ExtendedBinaryInput input)
    {
        this.identifier = input.ReadUInt32();
        this.fillKind = (FillStyle)240;
        this.wrapMode = WrapMode.Tile;
        // Header fields in order: an unused int, the offset of the image data, its size, another
        // unused int, and a block size that is passed to TryReadBitmap.
        input.ReadInt32();
        int headerOffset = input.ReadInt32();
        int imageSize = input.ReadInt32();
        input.ReadInt32();
        int f_cbOleObjBlock = input.ReadInt32();
        try
        {
            // The identifier and five ints take 24 bytes, so stepping back 32 lands 8 bytes before
            // the identifier; headerOffset is counted from that point.
            input.BaseStream.Position = input.BaseStream.Position - 16L - 16L + (long)headerOffset;
            // Any failure while seeking or decoding is swallowed by the catch and the image field
            // keeps its old value, so kind 240 with no image makes CreateBrush return null.
            this.image = ImageFormatHelper.TryReadBitmap(input, imageSize, f_cbOleObjBlock);
        }
        catch
        {
        }
    }
    internal Brush CreateBrush(Matrix transform)
    {
        // The brush is kept in the field as well as returned, so later calls for kinds 3 to 9 see
        // it.
        switch (this.fillKind)
        {
            case (FillStyle)0:
                {
                    this.brush = new SolidBrush(this.foreColor);
                    break;
                }
            case (FillStyle)1:
                {
                    // Kind 1 builds no brush.
                    return null;
                }
            case (FillStyle)2:
                {
                    this.brush = new HatchBrushWrapper((HatchStyle)this.hatchStyle, this.foreColor, this.backColor);
                    break;
                }
            // Kinds 3 to 9 build nothing and return whatever brush the field already holds, or
            // null if none was built.
            case (FillStyle)3:
            case (FillStyle)4:
            case (FillStyle)5:
            case (FillStyle)6:
            case (FillStyle)7:
            case (FillStyle)8:
            case (FillStyle)9:
                {
                    break;
                }
            case (FillStyle)240:
                {
                    if (this.image == null)
                    {
                        return null;
                    }
                    // The caller's transform and the stored wrap mode are applied to the texture;
                    // ShapeFormat4.GetBrush passes a scaling matrix here.
                    this.brush = new TextureBrush(this.image);
                    ((TextureBrush)this.brush).Transform = transform;
                    ((TextureBrush)this.brush).WrapMode = this.wrapMode;
                    break;
                }
        }
        return this.brush;
    }
    ElementKind3 FormatElement.qmj()
    {
        return (ElementKind3)1;
    }
    [SpecialName]
    public uint GetIdentifier()
    {
        return this.identifier;
    }
    /// <summary>
    /// Overwrites the identifier that ReadExtended and ReadExtendedImage otherwise load.
    /// </summary>
    [SpecialName]
    public void GetElementKind(uint value)
    {
        this.identifier = value;
    }
    internal FillStyle GetFillKind()
    {
        return this.fillKind;
    }
    internal void SetFillKind(FillStyle value)
    {
        this.fillKind = value;
    }
    internal Color GetForeColor()
    {
        return this.foreColor;
    }
    internal void SetForeColor(Color color)
    {
        this.foreColor = color;
    }
    internal Color GetBackColor()
    {
        return this.backColor;
    }
    internal void SetBackColor(Color color)
    {
        this.backColor = color;
    }
    internal HatchKind GetHatchStyle()
    {
        return this.hatchStyle;
    }
    internal void SetHatchStyle(HatchKind value)
    {
        this.hatchStyle = value;
    }
}
