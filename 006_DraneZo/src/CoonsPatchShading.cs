/*
 * Decodes a bit-packed stream of Coons patches from cazq. Each patch is a cazo-bit flag that must
 * be zero, 16 points of two cazm-bit coordinates, and four colours of cazn bits per component. All
 * values are mapped linearly into the decode ranges held in cazp. Raster targets go through
 * RenderBitmap, which reads the stream twice: first to measure the union of transformed patch
 * bounds, then to paint each patch into a bitmap that becomes an rut image. Other targets get one
 * flat-coloured PathGradientBrush per patch. Both paths reset the shared ShadingBase.cezf result
 * and add a clip rectangle plus the drawing to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed partial class CoonsPatchShading : ShadingBase
{
  public CoonsPatchShading(
    obq a,
    object[] b,
    object c,
    mxb d,
    int e,
    int f,
    int g,
    List<double> h,
    pzb i,
    btf j,
    yfe k)
    : base(a, b, c, d, (mxf) null, i, j)
  {
    // cazv converts decoded colour values to RGB in ReadColor.
    this.cazv = (zt) new phh();
    // A zero bit width or a null decode list is rejected here, so MaxCoordinateValue and
    // MaxComponentValue always divide by at least 1.
    if (e == 0)
      throw new ArgumentNullException(StringTable.aavq(243739014));
    if (f == 0)
      throw new ArgumentNullException(StringTable.aavq(243791142));
    if (g == 0)
      throw new ArgumentNullException(StringTable.aavq(243739054));
    if (h == null)
      throw new ArgumentNullException(StringTable.aavq(243780003));
    this.cazm = e;
    this.cazn = f;
    this.cazo = g;
    this.cazp = h;
    this.cazq = k;
    // cazr supplies the component count and colour space used by ReadColor.
    this.cazr = this.cezj as qwo;
  }

  /// <summary>
  /// Caches 2^cazm - 1, the largest raw coordinate; for example cazm = 16 gives 65535. Zero marks
  /// the cache as empty, which works because cazm is nonzero.
  /// </summary>
  private long MaxCoordinateValue()
  {
    if (this.cazt != 0L)
      return this.cazt;
    long num = Convert.ToInt64(Math.Pow(2.0, (double) this.cazm) - 1.0);
    this.cazt = num;
    return num;
  }

  /// <summary>
  /// Same caching for colour components: cazn = 8 gives 255.
  /// </summary>
  private long MaxComponentValue()
  {
    if (this.cazu != 0L)
      return this.cazu;
    long num = Convert.ToInt64(Math.Pow(2.0, (double) this.cazn) - 1.0);
    this.cazu = num;
    return num;
  }

  /// <summary>
  /// cazp holds xmin, xmax, ymin, ymax, then a min/max pair per colour component. Convert.ToInt32
  /// rounds each bound to the nearest integer, so fractional decode bounds lose their fraction.
  /// </summary>
  private int XMin() => Convert.ToInt32(this.cazp[0]);

  private int XMax() => Convert.ToInt32(this.cazp[1]);

  private int YMin() => Convert.ToInt32(this.cazp[2]);

  private int YMax() => Convert.ToInt32(this.cazp[3]);

  /// <summary>
  /// Treats the first array entry as the most significant bit: {true, false, true} gives 4 + 1 = 5.
  /// </summary>
  public static uint BitsToUInt(bool[] a)
  {
    uint num = 0;
    for (int index = 0; index < a.Length; ++index)
    {
      if (a[index])
        num |= (uint) (1 << a.Length - 1 - index);
    }
    return num;
  }

  /// <summary>
  /// Reads one cazn-bit value per colour component, in order, and maps it into that component's
  /// pair cazp[4+2i], cazp[4+2i+1]. The decoded values go to seo.eslc and cazv for RGB conversion,
  /// and each 0..1 channel is scaled to 0..255. Example: cazn = 8, raw 128, range 0..1 gives
  /// 128/255 ≈ 0.502, which becomes 128.
  /// </summary>
  private Color ReadColor()
  {
    int capacity = this.cazr.__n5966405b9c769bfa751f3270();
    double[] components = new double[capacity];
    bool[] flagArray = new bool[this.cazn];
    for (int index = 0; index < capacity; ++index)
    {
      // The same flag array is refilled for every component, so it must be converted before the
      // next read.
      this.cazq.__n8f3b3bb6f8e9774511cc2441(flagArray);
      components[index] = (double) this.Interpolate(CoonsPatchShading.BitsToUInt(flagArray), this.MaxComponentValue(), Convert.ToInt32(this.cazp[4 + 2 * index]), Convert.ToInt32(this.cazp[4 + 2 * index + 1]));
    }
    ckj colorValue = seo.eslc(components, this.cazr);
    npv rgb = (npv) this.cazv.__n9e26951b3e5c2db3e8842110(colorValue, this.cazr);
    int num1 = Convert.ToInt32(rgb.dthb() * (double) byte.MaxValue);
    int num2 = Convert.ToInt32(rgb.dthd() * (double) byte.MaxValue);
    int num3 = Convert.ToInt32(rgb.dthf() * (double) byte.MaxValue);
    Color color = Color.FromArgb(num1, num2, num3);
    return color;
  }

  /// <summary>
  /// Linear map c + a·(d − c)/b. With a = 0 the result is c; with a = b it is d. For a = 32767, b =
  /// 65535, c = 0, d = 612 the result is about 306.
  /// </summary>
  private float Interpolate(uint a, long b, float c, float d)
  {
    float num1 = c;
    float num2 = (float) a;
    float num3 = d - c;
    float num4 = num1 + num2 * num3 / (float) b;
    return num4;
  }

  /// <summary>
  /// X is read before Y from the same bit stream, so swapping the two reads would transpose every
  /// point.
  /// </summary>
  private PointF ReadPoint()
  {
    bool[] flagArray = new bool[this.cazm];
    PointF pointF = new PointF();
    this.cazq.__n8f3b3bb6f8e9774511cc2441(flagArray);
    pointF.X = this.Interpolate(CoonsPatchShading.BitsToUInt(flagArray), this.MaxCoordinateValue(), (float) this.XMin(), (float) this.XMax());
    this.cazq.__n8f3b3bb6f8e9774511cc2441(flagArray);
    pointF.Y = this.Interpolate(CoonsPatchShading.BitsToUInt(flagArray), this.MaxCoordinateValue(), (float) this.YMin(), (float) this.YMax());
    return pointF;
  }

  public dbl RenderBitmap(rio a, bool b)
  {
    // cazs is the matrix from cezp, and its six components seed the vim used to move patch points
    // into target space.
    this.cazs = this.cezp(a, b);
    // The shared result is cleared first, so every return below, including the early ones, hands
    // back a fresh result.
    ShadingBase.cezf.azyn();
    vim transform = new vim(this.cazs.__nabb36e7d766fb59ff2ab5729(), this.cazs.__n2897ed03dd64dcd6091b0b52(), this.cazs.__n1b96033a83f8db0b23c83709(), this.cazs.__n4a021e79cc2e10cdeacee90b(), this.cazs.__n03fbb14c16515c9c9f04729b(), this.cazs.__nce578916dc58be8373087e46());
    ijr boundsCalculator = new ijr();
    RectangleF rectangleF = RectangleF.Empty;
    // The first pass only measures. It rewinds the stream and walks it exactly as the second pass
    // will.
    this.cazq.Position = 0L;
    while (this.cazq.Position != this.cazq.Length)
    {
      bool[] flags = new bool[this.cazo];
      this.cazq.__n8f3b3bb6f8e9774511cc2441(flags);
      uint num1 = CoonsPatchShading.BitsToUInt(flags);
      // Any nonzero flag aborts rendering with an exception that carries the flag value.
      if ((int) num1 != 0)
        throw new Exception(StringTable.aavq(243805946) + num1.ToString());
      PointF[] pointFs = new PointF[16];
      for (int index = 0; index < 16; ++index)
      {
        PointF point = this.ReadPoint();
        pointFs[index] = point;
      }
      // The colours are read and discarded to advance the stream past them; without these reads
      // the next patch's flag and points would be misaligned.
      this.ReadColor();
      this.ReadColor();
      this.ReadColor();
      this.ReadColor();
      // Points are transformed before measuring, so the bounds are in target space.
      transform.fkxp(pointFs);
      lkn path = new lkn();
      wqx curve = new wqx();
      path.byfn((hrq) curve);
      curve.fsju(pointFs);
      RectangleF rectangleF1 = boundsCalculator.ccii(path);
      // The first patch sets the bounds and later patches widen them by union.
      rectangleF = rectangleF == RectangleF.Empty ? rectangleF1 : RectangleF.Union(rectangleF, rectangleF1);
    }
    // Bounds are clipped to the target's width and height. If nothing overlaps, the empty result
    // is returned without an image.
    rectangleF.Intersect(new RectangleF(0.0f, 0.0f, (float) a.__nbcbd40c564994513b0c09233(), (float) a.__n26a6d81f5d27bc95322a5a6a()));
    if (rectangleF.Width.Equals(0.0f) || rectangleF.Height.Equals(0.0f))
      return ShadingBase.cezf;
    rut image = (rut) null;
    // Appending a translation by −Left, −Top puts the bounds' top-left corner at bitmap pixel
    // (0,0). For bounds starting at (40, 25), the point (40, 25) is drawn at (0, 0).
    transform.fkxu(new vim(1f, 0.0f, 0.0f, 1f, -rectangleF.Left, -rectangleF.Top), MatrixOrder.Append);
    // Size is rounded up so partial pixels fit: a width of 100.2 gives a 101-pixel bitmap.
    using (Bitmap bitmap = new Bitmap((int) Math.Ceiling((double) rectangleF.Width), (int) Math.Ceiling((double) rectangleF.Height)))
    {
      using (Graphics graphics = Graphics.FromImage((Image) bitmap))
      {
        // The second pass rewinds again and re-reads every patch, now keeping the colours.
        this.cazq.Position = 0L;
        while (this.cazq.Position != this.cazq.Length)
        {
          bool[] flags = new bool[this.cazo];
          this.cazq.__n8f3b3bb6f8e9774511cc2441(flags);
          uint num2 = CoonsPatchShading.BitsToUInt(flags);
          if ((int) num2 != 0)
            throw new Exception(StringTable.aavq(243805946) + num2.ToString());
          PointF[] pointFs = new PointF[16];
          for (int index = 0; index < 16; ++index)
          {
            PointF point = this.ReadPoint();
            pointFs[index] = point;
          }
          Color color1 = this.ReadColor();
          Color color2 = this.ReadColor();
          Color color3 = this.ReadColor();
          Color color4 = this.ReadColor();
          // This reuses the transform, which now includes the bitmap offset.
          transform.fkxp(pointFs);
          GraphicsPath path = new GraphicsPath();
          // Four cubic Béziers sharing corners 0, 3, 6 and 9 close the outline. Only the first 12
          // points take part; points 12–15 are read but not drawn.
          path.AddBezier(pointFs[0], pointFs[1], pointFs[2], pointFs[3]);
          path.AddBezier(pointFs[3], pointFs[4], pointFs[5], pointFs[6]);
          path.AddBezier(pointFs[6], pointFs[7], pointFs[8], pointFs[9]);
          path.AddBezier(pointFs[9], pointFs[10], pointFs[11], pointFs[0]);
          PathGradientBrush pathGradientBrush = (PathGradientBrush) null;
          // The colour blend is approximated by eight triangles, two at each side, each running
          // from a corner colour to the next. Colours 1–4 belong to corners 0, 3, 6 and 9.
          // FillPath uses the patch outline, and each gradient is centred on a corner.
          if (this.IsNonDegenerate(pointFs[0], pointFs[1], pointFs[3]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[0],
              pointFs[1],
              pointFs[3]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color1,
              color1,
              color2
            };
            pathGradientBrush.CenterPoint = pointFs[0];
            pathGradientBrush.CenterColor = color1;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          if (this.IsNonDegenerate(pointFs[0], pointFs[2], pointFs[3]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[0],
              pointFs[2],
              pointFs[3]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color1,
              color2,
              color2
            };
            pathGradientBrush.CenterPoint = pointFs[3];
            pathGradientBrush.CenterColor = color2;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          if (this.IsNonDegenerate(pointFs[3], pointFs[4], pointFs[6]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[3],
              pointFs[4],
              pointFs[6]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color2,
              color2,
              color3
            };
            pathGradientBrush.CenterPoint = pointFs[3];
            pathGradientBrush.CenterColor = color2;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          if (this.IsNonDegenerate(pointFs[3], pointFs[5], pointFs[6]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[3],
              pointFs[5],
              pointFs[6]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color2,
              color3,
              color3
            };
            pathGradientBrush.CenterPoint = pointFs[6];
            pathGradientBrush.CenterColor = color3;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          if (this.IsNonDegenerate(pointFs[6], pointFs[7], pointFs[9]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[6],
              pointFs[7],
              pointFs[9]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color3,
              color3,
              color4
            };
            pathGradientBrush.CenterPoint = pointFs[6];
            pathGradientBrush.CenterColor = color3;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          if (this.IsNonDegenerate(pointFs[6], pointFs[8], pointFs[9]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[6],
              pointFs[8],
              pointFs[9]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color3,
              color4,
              color4
            };
            pathGradientBrush.CenterPoint = pointFs[9];
            pathGradientBrush.CenterColor = color4;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          if (this.IsNonDegenerate(pointFs[9], pointFs[10], pointFs[0]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[9],
              pointFs[10],
              pointFs[0]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color4,
              color4,
              color1
            };
            pathGradientBrush.CenterPoint = pointFs[9];
            pathGradientBrush.CenterColor = color4;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          if (this.IsNonDegenerate(pointFs[9], pointFs[11], pointFs[0]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[3]
            {
              pointFs[9],
              pointFs[11],
              pointFs[0]
            });
            pathGradientBrush.SurroundColors = new Color[3]
            {
              color4,
              color1,
              color1
            };
            pathGradientBrush.CenterPoint = pointFs[0];
            pathGradientBrush.CenterColor = color1;
            graphics.FillPath((Brush) pathGradientBrush, path);
            pathGradientBrush.Dispose();
          }
          Brush brush = (Brush) null;
          SolidBrush solidBrush = (SolidBrush) null;
          // The quad of the four corners, blending all four colours, is painted last. If its
          // corners line up on one axis, the patch falls back to a solid fill with colour1.
          if (this.IsNonDegenerate(pointFs[0], pointFs[3], pointFs[6], pointFs[9]))
          {
            pathGradientBrush = new PathGradientBrush(new PointF[4]
            {
              pointFs[0],
              pointFs[3],
              pointFs[6],
              pointFs[9]
            });
            pathGradientBrush.SurroundColors = new Color[4]
            {
              color1,
              color2,
              color3,
              color4
            };
            pathGradientBrush.CenterPoint = pointFs[0];
            pathGradientBrush.CenterColor = color1;
            graphics.FillPath((Brush) pathGradientBrush, path);
            // This brush is kept for the outline stroke and disposed at the end of the patch, not
            // immediately like the triangle brushes.
            brush = (Brush) pathGradientBrush;
          }
          else
          {
            solidBrush = new SolidBrush(color1);
            graphics.FillPath((Brush) solidBrush, path);
            brush = (Brush) solidBrush;
          }
          // Stroking the outline with the same brush also paints the edge pixels.
          using (Pen pen = new Pen(brush))
            graphics.DrawPath(pen, path);
          brush.Dispose();
          path.Dispose();
        }
      }
      using (MemoryStream memoryStream = new MemoryStream())
      {
        // The bitmap is encoded as PNG into memory and wrapped in rut with clamp wrapping.
        bitmap.Save((Stream) memoryStream, ImageFormat.Png);
        byte[] buffer = memoryStream.ToArray();
        image = new rut(buffer, WrapMode.Clamp);
      }
      // Translating by Left, Top undoes the earlier offset, so the image lands where the patches
      // were in target space.
      image.ecqu(new vim(1f, 0.0f, 0.0f, 1f, rectangleF.Left, rectangleF.Top));
    }
    if (image == null)
      return ShadingBase.cezf;
    // The clip rectangle runs (0,0), (0,h), (w,h), (w,0) using the target's size, and is added
    // ahead of the image.
    sdk clipPath = jgc.cgrg(a.__n45dc84f32bd0f3f6cabdc7f0());
    clipPath.__n94885b0fd7e55cc1d44d27e2(0.0f, 0.0f);
    clipPath.__n58cf3874ef99cb38d224cc27(0.0f, a.__n26a6d81f5d27bc95322a5a6a());
    clipPath.__n58cf3874ef99cb38d224cc27(a.__nbcbd40c564994513b0c09233(), a.__n26a6d81f5d27bc95322a5a6a());
    clipPath.__n58cf3874ef99cb38d224cc27(a.__nbcbd40c564994513b0c09233(), 0.0f);
    ShadingBase.cezf.azyk.Add(clipPath.__n553aa26a6b679f1783317e03());
    ShadingBase.cezf.azyk.Add((object) image);
    return ShadingBase.cezf;
  }

  /// <summary>
  /// Returns false only when all points share one X or all share one Y. Points on a diagonal line
  /// still pass: (0,0), (0,5), (0,9) fails, but (0,0), (1,1), (2,2) passes.
  /// </summary>
  private bool IsNonDegenerate(PointF a, PointF b, PointF c) => (a.X != b.X || b.X != c.X) && (a.Y != b.Y || b.Y != c.Y);

  private bool IsNonDegenerate(PointF a, PointF b, PointF c, PointF d) => (a.X != b.X || b.X != c.X || c.X != d.X) && (a.Y != b.Y || b.Y != c.Y || c.Y != d.Y);

  /// <summary>
  /// Non-raster targets get no blending. Each patch becomes a brush built from its outline and
  /// filled with a single colour.
  /// </summary>
  public override dbl Render(rio a, bool b)
  {
    if (a.__n45dc84f32bd0f3f6cabdc7f0() == wrr.Raster)
      return this.RenderBitmap(a, b);
    this.cazs = this.cezp(a, b);
    ShadingBase.cezf.azyn();
    this.cazq.Position = 0L;
    while (this.cazq.Position != this.cazq.Length)
    {
      bool[] flags = new bool[this.cazo];
      this.cazq.__n8f3b3bb6f8e9774511cc2441(flags);
      uint num = CoonsPatchShading.BitsToUInt(flags);
      if ((int) num != 0)
        throw new Exception(StringTable.aavq(243805946) + num.ToString());
      PointF[] pointFs = new PointF[16];
      for (int index = 0; index < 16; ++index)
      {
        PointF point = this.ReadPoint();
        pointFs[index] = point;
      }
      // The first two colours are skipped only to advance the stream, and the fourth likewise.
      // Only the third colour, at corner 6, is used.
      this.ReadColor();
      this.ReadColor();
      Color color1 = this.ReadColor();
      this.ReadColor();
      GraphicsPath path = new GraphicsPath();
      path.AddBezier(pointFs[0], pointFs[1], pointFs[2], pointFs[3]);
      path.AddBezier(pointFs[3], pointFs[4], pointFs[5], pointFs[6]);
      path.AddBezier(pointFs[6], pointFs[7], pointFs[8], pointFs[9]);
      path.AddBezier(pointFs[9], pointFs[10], pointFs[11], pointFs[0]);
      PathGradientBrush pathGradientBrush = (PathGradientBrush) null;
      // A brush that cannot be built from the path is logged through xtq.fxdu and the patch is
      // skipped.
      try
      {
        pathGradientBrush = new PathGradientBrush(path);
      }
      catch (Exception ex)
      {
        xtq.fxdu(ex);
      }
      path.Dispose();
      if (pathGradientBrush != null)
      {
        pathGradientBrush.CenterColor = color1;
        pathGradientBrush.SurroundColors = new Color[1]
        {
          color1
        };
        // The brush carries the shading matrix as its transform, since its path is still in
        // shading space.
        pathGradientBrush.Transform = (Matrix) this.cazs.__n553aa26a6b679f1783317e03();
        // A clip rectangle is added before every patch's brush, so the result holds one clip and
        // brush pair per patch.
        sdk clipPath = jgc.cgrg(a.__n45dc84f32bd0f3f6cabdc7f0());
        clipPath.__n94885b0fd7e55cc1d44d27e2(0.0f, 0.0f);
        clipPath.__n58cf3874ef99cb38d224cc27(0.0f, a.__n26a6d81f5d27bc95322a5a6a());
        clipPath.__n58cf3874ef99cb38d224cc27(a.__nbcbd40c564994513b0c09233(), a.__n26a6d81f5d27bc95322a5a6a());
        clipPath.__n58cf3874ef99cb38d224cc27(a.__nbcbd40c564994513b0c09233(), 0.0f);
        ShadingBase.cezf.azyk.Add(clipPath.__n553aa26a6b679f1783317e03());
        ShadingBase.cezf.azyk.Add((object) pathGradientBrush);
      }
    }
    return ShadingBase.cezf;
  }

  /// <summary>
  /// MemberwiseClone is shallow: the clone shares the same cazq stream, cazp list and cazv
  /// converter. Rewinding in one moves the other's Position too.
  /// </summary>
  public override pzb Clone() => (pzb) this.MemberwiseClone();
}
