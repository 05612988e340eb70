/*
 * Pen description loaded from one of three binary record layouts or set through its setters.
 * CreatePen turns it into a StrokeStyle5. The kind field decides between no pen, hatch, texture
 * and solid color. Dash, cap and join bits in flags are applied afterwards. UpdateKind runs after
 * every flag change, so a null style always ends as no pen.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

#nullable disable

internal sealed partial class PenDefinition : IPageIndex
{
  private PenFlags flags;
  private float width;
  private ColorValue9 color;
  private int pageNumber;
  private FillModeValue hatchStyle;
  private byte[] imageData;
  private PenDefinition.PenKind kind;

  internal PenDefinition()
  {
    // Defaults are a one-unit black solid pen. The flags start as zero, and this is what a record
    // read overrides.
    this.flags = 0;
    this.width = 1f;
    this.color = ColorValue9.Black;
    this.hatchStyle = 0;
    this.kind = PenDefinition.PenKind.Solid;
  }

  internal void ReadLegacyBinary(GeometryReader2 reader)
  {
    this.flags = (PenFlags) reader.ReadInt16();
    // Width is clamped to at least 1, so a stored 0 or a negative gives 1 and a stored 3 stays 3.
    // The following 16-bit value is read and discarded.
    this.width = (float) Math.Max(reader.ReadInt16(), (short) 1);
    reader.ReadInt16();
    this.color = reader.ReadColorTriple();
    // The legacy and V2 readers do not set kind themselves. It keeps its previous value unless
    // UpdateKind switches it to None.
    this.UpdateKind();
  }

  internal void ReadV2Binary(FontBinaryReader reader)
  {
    this.pageNumber = reader.ReadInt32();
    this.flags = (PenFlags) reader.ReadInt32();
    this.width = (float) Math.Max(reader.ReadInt32(), 1);
    reader.ReadInt32();
    this.color = reader.ReadColor();
    this.UpdateKind();
  }

  internal void ReadV3Binary(FontBinaryReader reader)
  {
    this.pageNumber = reader.ReadInt32();
    reader.ReadInt32();
    int bitmapInfoSize = reader.ReadInt32();
    reader.ReadInt32();
    int bitsSize = reader.ReadInt32();
    this.flags = (PenFlags) reader.ReadUInt32();
    this.width = (float) Math.Max(reader.ReadInt32(), 1);
    FillKind3 brushStyle = (FillKind3) reader.ReadUInt32();
    // A color is stored only for solid and hatched brushes. For other brush styles the same four
    // bytes are skipped so the later fields stay aligned.
    if (brushStyle == FillKind3.Solid || brushStyle == FillKind3.Hatched)
      this.color = reader.ReadColor();
    else
      reader.ReadInt32();
    this.hatchStyle = (FillModeValue) reader.ReadInt32();
    // Any brush style with the Hatched bit set becomes a hatch pen. The int array that follows is
    // read and discarded.
    if ((brushStyle & FillKind3.Hatched) == FillKind3.Hatched)
      this.kind = PenDefinition.PenKind.Hatch;
    reader.ReadInt32Array();
    if (brushStyle == FillKind3.DibPatternPt)
    {
      this.kind = PenDefinition.PenKind.Texture;
      reader.ReadInt32();
      // A DIB pattern brush becomes a texture. After one skipped value, its bitmap header and bits
      // are wrapped using the two sizes read earlier in the record.
      this.imageData = ImageUtilities.WrapBitmapPayload(reader, bitmapInfoSize, bitsSize);
    }
    this.UpdateKind();
  }

  internal StrokeStyle5 CreatePen(ColorValue9 backgroundColor)
  {
    StrokeStyle5 result = (StrokeStyle5) null;
    switch (this.kind)
    {
      // A None pen returns null straight away, without any dash, cap or join handling.
      case PenDefinition.PenKind.None:
        return result;
      case PenDefinition.PenKind.Hatch:
        result = new StrokeStyle5((ScaledSource) new HatchFill(this.hatchStyle, this.color, backgroundColor), this.width);
        break;
      case PenDefinition.PenKind.Texture:
        result = new StrokeStyle5((ScaledSource) new ImageFill2(this.imageData, WrapMode.Tile), this.width);
        break;
      case PenDefinition.PenKind.Solid:
      default:
        result = new StrokeStyle5(this.color, this.width);
        break;
    }
    // Each helper receives only its own masked bit group of flags.
    PenDefinition.ApplyDashStyle(result, this.flags & PenFlags.StyleMask);
    PenDefinition.ApplyLineCap(result, this.flags & PenFlags.EndCapMask);
    PenDefinition.ApplyLineJoin(result, this.flags & PenFlags.JoinMask);
    return result;
  }

  private void UpdateKind()
  {
    // Only a style group equal to PenFlags.Null changes kind. Any other style keeps the current
    // kind.
    if ((this.flags & PenFlags.StyleMask) != PenFlags.Null)
      return;
    this.kind = PenDefinition.PenKind.None;
  }

  private static void ApplyDashStyle(StrokeStyle5 pen, PenFlags style)
  {
    // Style values not listed here leave the pen's dash style unchanged.
    switch (style)
    {
      case PenFlags.Solid:
        pen.DashStyle(DashStyle.Solid);
        break;
      case PenFlags.Dash:
        pen.DashStyle(DashStyle.Dash);
        break;
      case PenFlags.Dot:
        pen.DashStyle(DashStyle.Dot);
        break;
      case PenFlags.DashDot:
        pen.DashStyle(DashStyle.DashDot);
        break;
      case PenFlags.DashDotDot:
        pen.DashStyle(DashStyle.DashDotDot);
        break;
    }
  }

  private static void ApplyLineCap(StrokeStyle5 pen, PenFlags style)
  {
    LineCap cap;
    // Unlike dash style, a cap value outside round, square and flat throws
    // InvalidOperationException. The same cap is used for both ends.
    switch (style)
    {
      case PenFlags.EndCapRound:
        cap = LineCap.Round;
        break;
      case PenFlags.EndCapSquare:
        cap = LineCap.Square;
        break;
      case PenFlags.EndCapFlat:
        cap = LineCap.Flat;
        break;
      default:
        throw new InvalidOperationException(StringDecoder2.GetString(1580866424));
    }
    pen.StartCap(cap);
    pen.EndCap(cap);
  }

  private static void ApplyLineJoin(StrokeStyle5 pen, PenFlags style)
  {
    // JoinRound breaks out of the switch to the Round assignment below; bevel and miter set their
    // join and return early. Any other value throws.
    switch (style)
    {
      case PenFlags.JoinRound:
        break;
      case PenFlags.JoinBevel:
        pen.LineJoin(LineJoin.Bevel);
        return;
      case PenFlags.JoinMiter:
        pen.LineJoin(LineJoin.Miter);
        return;
      default:
        throw new InvalidOperationException(StringDecoder2.GetString(1580866331));
    }
    pen.LineJoin(LineJoin.Round);
  }

  nof IPageIndex.GetPageNode() => nof.Pen;

  [SpecialName]
  public int GetPageNumber() => this.pageNumber;

  [SpecialName]
  public void SetPageNumber(int value) => this.pageNumber = value;

  internal void SetPenFlags(PenFlags value)
  {
    // Setting flags revives a None pen as Texture when image data exists, and as Solid otherwise.
    // UpdateKind then turns it back to None if the new style is null. A hatch pen that became None
    // comes back as Solid.
    if (this.kind == PenDefinition.PenKind.None)
      this.kind = this.imageData != null ? PenDefinition.PenKind.Texture : PenDefinition.PenKind.Solid;
    this.flags = value;
    this.UpdateKind();
  }

  internal void SetPenColor(ColorValue9 value) => this.color = value;
}
