/*
 * Emits a gradient brush as shading type 2 together with a separate sampled colour function. The
 * constructor builds that function once, from the brush's segments or from its coordinate arrays
 * and colours. Write registers this object and writes the shading attributes between mow and mox:
 * the axis end points, extend flags, colour space name and the function's index key. It then adds
 * the brush transform and finally writes the function object itself. The end points come from a
 * box that encloses the bounds rotated by the brush angle, mapped through the brush's matrix.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class GradientFillWriter3 : FillBrush
{
  /// <summary>
  /// Fallbacks used when the brush gives no Y or X coordinates: two samples, at 0 and at 1.
  /// </summary>
  private static readonly float[] defaultPositions = new float[2]{ 0.0f, 1f };
  private static readonly float[] defaultFactors = new float[2]{ 0.0f, 1f };
  private readonly GradientBrush brush;
  private readonly RangeRecord function;
  private bool extendStart;
  private bool extendEnd;

  internal GradientFillWriter3(BlockContext parent, GradientBrush item)
    : base(parent)
  {
    this.brush = item;
    // Built here because WriteShadingAttributes needs its index key and Write emits it after the
    // shading.
    this.function = this.BuildFunction();
  }

  internal override void WriteShadingAttributes(StringTableWriter writer)
  {
    base.WriteShadingAttributes(writer);
    writer.mos(StringTable.GetString2(-231353956));
    writer.mow();
    writer.mos(StringTable.GetString2(-231353965), 2);
    PointF[] pointFArray = this.ComputeEndPoints();
    writer.mos(StringTable.GetString2(-231354242), new bool[2]{ this.extendStart, this.extendEnd });
    writer.mov(StringTable.GetString2(-231354292), StringTable.GetString2(-231419428) + ObjectKindInfo.GetSecondary().GetName());
    // Four numbers: the x and y of the start point, then the x and y of the end point.
    writer.mos(StringTable.GetString2(-231354274), new float[4]{ pointFArray[0].X, pointFArray[0].Y, pointFArray[1].X, pointFArray[1].Y });
    writer.mov(StringTable.GetString2(-231354324), this.function.GetIndexKey());
    writer.mox();
    this.WriteTransform(writer);
  }

  private PointF[] ComputeEndPoints()
  {
    float left = this.brush.Bounds().Left;
    float right = this.brush.Bounds().Right;
    float top = this.brush.Bounds().Top;
    float bottom = this.brush.Bounds().Bottom;
    PointF[] pointFArray = new PointF[2]
    {
      new PointF(left, top),
      new PointF(right, bottom)
    };
    RectangleF bounds = this.brush.Bounds();
    // Non-finite angles fall back to 0, so NaN or infinity give an unrotated axis.
    float angle = DataConversionHelper.IsFiniteNumber(this.brush.Angle()) ? (float) this.brush.Angle() : 0.0f;
    float rotation = 360f - angle;
    // Width and height of the box that encloses the bounds rotated by 360 minus the angle.
    // Example: bounds at 0,0 sized 100 by 50 with angle 90 give a rotation of 270, so the width is
    // 50 and the height 100; centred at (50,25), the box spans x 25 to 75.
    float width = (float) ((double) bounds.Width * Math.Abs(Math.Cos((double) rotation * Math.PI / 180.0)) + (double) bounds.Height * Math.Abs(Math.Sin((double) rotation * Math.PI / 180.0)));
    float height = (float) ((double) bounds.Height * Math.Abs(Math.Cos((double) rotation * Math.PI / 180.0)) + (double) bounds.Width * Math.Abs(Math.Sin((double) rotation * Math.PI / 180.0)));
    PointF center = new PointF(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
    RectangleF rotated = new RectangleF(center.X - width / 2f, center.Y - height / 2f, width, height);
    // The axis runs across the box at mid height, in the example from (25,25) to (75,25), before
    // the brush matrix is applied.
    pointFArray[0] = new PointF(rotated.Left, rotated.Top + rotated.Height / 2f);
    pointFArray[1] = new PointF(rotated.Right, rotated.Top + rotated.Height / 2f);
    // The matrix from ymm() gets the angle about the bounds centre, then maps both points in
    // place.
    TransformMatrix matrix = this.brush.acdc().ymm();
    matrix.yme(angle, new PointF(left + this.brush.Bounds().Width / 2f, top + this.brush.Bounds().Height / 2f));
    matrix.yme(pointFArray);
    return pointFArray;
  }

  private RangeRecord BuildFunction()
  {
    int length;
    float[][] samples;
    // Without segments, positions come from the Y coordinates and blend factors from the X
    // coordinates; the factors array must be at least as long as the positions array.
    if (this.brush.GetSegments() == null || this.brush.GetSegments().Length == 0)
    {
      float[] positions = this.brush.GetYCoords();
      if (positions == null)
        positions = GradientFillWriter3.defaultPositions;
      float[] factors = this.brush.GetXCoords();
      if (factors == null)
        factors = GradientFillWriter3.defaultFactors;
      // One extra sample closes the range at position 1 with the start colour. With the defaults
      // the length is 3: position 0 with factor 0 gives the end colour, position 1 with factor 1
      // gives the start colour, and the appended sample repeats it at 1.
      length = positions.Length + 1;
      samples = new float[length][];
      for (int index = 0; index < length; ++index)
        samples[index] = new float[4];
      samples[length - 1][0] = 1f;
      for (int index = 0; index < 3; ++index)
        samples[length - 1][index + 1] = GradientFillWriter3.GetChannel(this.brush.StartColor(), index);
      for (int index1 = 0; index1 < length - 1; ++index1)
      {
        float num1 = positions[index1];
        // Positions above 1 are not copied, which leaves that sample's position at 0.
        if ((double) num1 <= 1.0)
          samples[index1][0] = num1;
        for (int index2 = 0; index2 < 3; ++index2)
        {
          // Linear blend per channel: a factor of 0.25 gives a quarter of the start colour plus
          // three quarters of the end colour.
          float num2 = factors[index1] * GradientFillWriter3.GetChannel(this.brush.StartColor(), index2) + (1f - factors[index1]) * GradientFillWriter3.GetChannel(this.brush.EndColor(), index2);
          samples[index1][index2 + 1] = num2;
        }
      }
    }
    else
    {
      if (this.brush.GetSegments().Length > 0)
      {
        // The first segment is pinned to 0 and, when there are two or more, the last to 1 through
        // nox; this changes the brush's own segments.
        if ((double) this.brush.GetSegments()[0].noy() != 0.0)
          this.brush.GetSegments()[0].nox(0.0f);
        int num = this.brush.GetSegments().Length;
        if (num > 1 && (double) this.brush.GetSegments()[num - 1].noy() != 1.0)
          this.brush.GetSegments()[num - 1].nox(1f);
      }
      length = this.brush.GetSegments().Length;
      samples = new float[length][];
      for (int index = 0; index < length; ++index)
        samples[index] = new float[4];
      for (int index3 = 0; index3 < length; ++index3)
      {
        // Samples are stored in reverse order with mirrored positions: segments at 0, 0.3 and 1
        // give samples at 0, 0.7 and 1, carrying the colours of the last, middle and first
        // segment.
        samples[length - 1 - index3][0] = 1f - this.brush.GetSegments()[index3].noy();
        for (int index4 = 0; index4 < 3; ++index4)
        {
          ArgbColor color = this.brush.GetSegments()[index3].nox();
          samples[length - 1 - index3][index4 + 1] = GradientFillWriter3.GetChannel(color, index4);
        }
      }
    }
    // Each sample row holds a position followed by the red, green and blue values.
    return FloatGridImage.Create(this.sheet, samples, length, 1, 3);
  }

  public override void Write(StringTableWriter w)
  {
    // Order matters: the entry is registered first, the shading attributes are written and closed,
    // and only then is the function written.
    w.AddEntry((SectionNode) this);
    w.mow();
    this.WriteShadingAttributes(w);
    w.mox();
    w.WriteEnd();
    this.function.Write(w);
  }

  private static float GetChannel(ArgbColor c, int i)
  {
    int num;
    switch (i)
    {
      case 0:
        num = c.Red2();
        break;
      case 1:
        num = c.Green2();
        break;
      case 2:
        num = c.Blue2();
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }
    // Channels scale from 0..255 to 0..1; 255 gives 1 and 51 gives 0.2.
    return (float) ((double) num / (double) byte.MaxValue);
  }

  [SpecialName]
  protected override int GetShadingType() => 2;

  [SpecialName]
  protected override TransformMatrix __ne4f808c80029f33fbac4c704() => this.brush.acdc();
}
