using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

/// <summary>
/// Turns path elements into calls on a PathBuilder5. Float coordinates are converted to ints with
/// StreamCopier.beqr, and every emitted step is a delta from the builder's current position
/// (GetX/GetY). The first point of each path becomes an absolute SetPosition, and the visitor
/// remembers it so that closing can draw back to it.
/// </summary>
internal sealed class ContentVisitor : ElementVisitor
{
  private readonly PathBuilder5 builder;
  /// <summary>
  /// Set by VisitStart and cleared by the first point or segment that arrives. That first
  /// coordinate becomes a move instead of a line.
  /// </summary>
  private bool isNewPath;
  /// <summary>
  /// The move target of the current path, remembered so ClosePath can draw back to it. It is only
  /// updated when a new path begins.
  /// </summary>
  private PointF startPoint = PointF.Empty;

  public ContentVisitor(PathBuilder5 container) => this.builder = container;

  /// <summary>
  /// Double dispatch: the element calls back whichever Visit method matches its own type, so
  /// callers never switch on element kinds.
  /// </summary>
  public void Dispatch(PathElement operation) => operation.Accept((ElementVisitor) this);

  public override void VisitStart(PathBuilder7 gsInfo) => this.isNewPath = true;

  /// <summary>
  /// A path is closed only when gsInfo.ggpz() returns true. Otherwise the end of a path writes
  /// nothing.
  /// </summary>
  public override void VisitEnd(PathBuilder7 gsInfo)
  {
    if (!gsInfo.ggpz())
      return;
    this.ClosePath();
  }

  /// <summary>
  /// An empty point list returns before touching isNewPath, so the next non-empty element still
  /// starts the path. On a new path the loop still begins at index 0, so the first point is also
  /// passed to LineTo. That call gives a zero delta after the move, and LineTo drops it.
  /// </summary>
  public override void VisitPoints(BitmapElement gsInfo)
  {
    if (gsInfo.crsv().Count <= 0)
      return;
    if (this.isNewPath)
    {
      this.startPoint = gsInfo.crsv()[0];
      this.MoveTo(this.startPoint);
      this.isNewPath = false;
    }
    for (int index = 0; index < gsInfo.crsv().Count; ++index)
    {
      PointF point = gsInfo.crsv()[index];
      this.LineTo(point);
    }
  }

  /// <summary>
  /// On a new path the shape's start point is moved to. On an open path it is joined to the current
  /// position with a straight line. Each flattened triple then feeds only its second and third
  /// points to CurveTo; its first point is not read here.
  /// </summary>
  public override void VisitSegments(QuadShape curveGsInfo)
  {
    if (this.isNewPath)
    {
      this.startPoint = curveGsInfo.GetShape().GetStart();
      this.MoveTo(this.startPoint);
      this.isNewPath = false;
    }
    else
      this.LineTo(curveGsInfo.GetShape().GetStart());
    PointTriple[] triples = curveGsInfo.GetShape().Flatten();
    for (int index = 0; index < triples.Length; ++index)
    {
      PointTriple triple = triples[index];
      this.CurveTo(triple.GetSecond(), triple.GetThird());
    }
  }

  private void MoveTo(PointF point)
  {
    this.builder.SetPosition(StreamCopier.beqr(point.X), StreamCopier.beqr(point.Y));
  }

  /// <summary>
  /// Example: the builder is at (10,20) and the point converts to (13,20), so WriteRelative(3,0) is
  /// written. When both deltas are zero, nothing is written.
  /// </summary>
  private void LineTo(PointF point)
  {
    int num1 = StreamCopier.beqr(point.X) - this.builder.GetX();
    int num2 = StreamCopier.beqr(point.Y) - this.builder.GetY();
    if (num1 == 0 && num2 == 0)
      return;
    this.builder.WriteRelative(num1, num2);
  }

  /// <summary>
  /// The first delta is measured from the builder's current position and the second from p1, both
  /// after int conversion. Example: the builder is at (0,0), p1 is (5,5) and p2 is (8,9), giving
  /// WriteCurve(5,5,3,4). Unlike LineTo, zero deltas are still written.
  /// </summary>
  private void CurveTo(PointF p1, PointF p2)
  {
    int deltaX = StreamCopier.beqr(p1.X) - this.builder.GetX();
    int deltaY = StreamCopier.beqr(p1.Y) - this.builder.GetY();
    int deltaX1 = StreamCopier.beqr(p2.X) - StreamCopier.beqr(p1.X);
    int deltaY1 = StreamCopier.beqr(p2.Y) - StreamCopier.beqr(p1.Y);
    this.builder.WriteCurve(deltaX, deltaY, deltaX1, deltaY1);
  }

  /// <summary>
  /// Writes the delta from the current position back to startPoint. It does this even when the
  /// delta is zero.
  /// </summary>
  private void ClosePath() => this.builder.WriteRelative(StreamCopier.beqr(this.startPoint.X) - this.builder.GetX(), StreamCopier.beqr(this.startPoint.Y) - this.builder.GetY());
}

internal sealed partial class ColorRenderingIntentOperator : OperatorBase
{
  /// <summary>
  /// Holds either an integer operand or a name operand. ApplyIntent handles the two forms
  /// differently.
  /// </summary>
  private OperandValue intent;

  public ColorRenderingIntentOperator(RenderingIntent2 intent)
    : this()
  {
    // The enum value is formatted with a format string from StringTable5, and the result becomes
    // the stored operand.
    this.SetIntent(new OperandValue(intent.ToString(StringTable5.Lookup(-844882027))));
  }

  public OperandValue GetIntent() => this.intent;

  private void SetIntent(OperandValue value) => this.intent = value;

  /// <summary>
  /// An integer operand is cast straight to RenderingIntent2 without a range check. A name operand
  /// is compared against four looked-up names. Any other name falls back to RelativeColorimetric.
  /// </summary>
  protected override void ApplyIntent(GraphicsState4 context)
  {
    if (this.GetIntent().eftv == DashElementKind.Integer)
    {
      context.ebve().__nbacb9efea5ff1278733866ee().Stroke((RenderingIntent2) this.GetIntent().efuj());
    }
    else
    {
      OperandValue currentIntent = this.GetIntent();
      string name = currentIntent.efui();
      if (name == StringTable5.Lookup(-845031108))
      {
        context.ebve().__nbacb9efea5ff1278733866ee().Stroke(RenderingIntent2.AbsoluteColorimetric);
        return;
      }
      if (name == StringTable5.Lookup(-845031096))
      {
        context.ebve().__nbacb9efea5ff1278733866ee().Stroke(RenderingIntent2.RelativeColorimetric);
        return;
      }
      if (name == StringTable5.Lookup(-845031160))
      {
        context.ebve().__nbacb9efea5ff1278733866ee().Stroke(RenderingIntent2.Saturation);
        return;
      }
      if (name == StringTable5.Lookup(-845031260))
      {
        context.ebve().__nbacb9efea5ff1278733866ee().Stroke(RenderingIntent2.Perceptual);
        return;
      }
      context.ebve().__nbacb9efea5ff1278733866ee().Stroke(RenderingIntent2.RelativeColorimetric);
    }
  }

  public override DraneZo.Operator CreateOperator(int index)
  {
    return new DraneZo.Operators.SetColorRenderingIntent(index, this);
  }

  /// <summary>
  /// Only exactly one operand is accepted. Any other count leaves the stored intent as it was and
  /// sets the inherited gvhk flag to false.
  /// </summary>
  public override void SetOperands(IList<OperandValue> parameters)
  {
    if (parameters.Count == 1)
      this.SetIntent(parameters[0]);
    else
      this.gvhk = false;
  }

  protected override void WriteOperands(IBinaryStream writer)
  {
    // Writes the single stored operand through the inherited gvhn helper.
    this.gvhn(writer, this.GetIntent());
  }
}

/// <summary>
/// Holds the validated numeric parameters, a list object and function vectors, both as cached
/// fields and as dictionary entries. Each getter returns the cached field, or re-reads the entry
/// under the same key when the object was not built through a constructor here.
/// </summary>
internal sealed class CompositeFunction2 : FunctionBase2
{
  private INumericValue range;
  private INumericValue domain;
  private INumericValue size;
  private IItemList3 filters;
  private IVector[] functions;

  /// <summary>
  /// First delegates to the constructor that checks parameters and sets up the stream, then stores
  /// the functions. A single function only needs dimension 1 and is stored directly. Any other
  /// count, including zero, is wrapped in an array object, and each member must have both dimension
  /// 1 and count 1.
  /// </summary>
  internal CompositeFunction2(
    INodeContainer dictionary,
    IBufferOperations resources,
    IAnnotationCollection2 stream,
    INumericValue whitePointTag,
    INumericValue blackPointTag,
    INumericValue rangeTag,
    IItemList3 mMatrix,
    IVector[] tableFunctions,
    byte[] template)
    : this(dictionary, resources, stream, whitePointTag, blackPointTag, rangeTag, mMatrix, template)
  {
    if (tableFunctions == null)
      throw new ArgumentNullException(StringTable5.Lookup(-844164211));
    this.functions = tableFunctions;
    if (this.functions.Length == 1)
    {
      if (this.functions[0] == null || this.functions[0].GetDimension() != 1)
        throw new ArgumentException(StringTable5.Lookup(-844164206));
      this.__n0e5adb02bc38ca699b6bf8d1(StringTable5.Lookup(-845003022), (PdfObject) this.functions[0]);
    }
    else
    {
      IItemList3 arrayObj = PdfObjectFactory.fpya(dictionary);
      for (int index = 0; index < this.functions.Length; ++index)
      {
        if (this.functions[index] == null || this.functions[index].GetDimension() != 1 || this.functions[index].GetCount() != 1)
          throw new ArgumentException(StringTable5.Lookup(-844164206));
        arrayObj.Append((PdfObject) this.functions[index]);
      }
      this.__n0e5adb02bc38ca699b6bf8d1(StringTable5.Lookup(-845003022), (PdfObject) arrayObj);
    }
  }

  /// <summary>
  /// Null checks come first, then range checks. whitePointTag must be 1, 2, 4, 8, 12 or 16.
  /// blackPointTag allows the same values plus 24 and 32. rangeTag must be 2, 4 or 8. Any other
  /// value throws ArgumentException before anything is stored.
  /// </summary>
  internal CompositeFunction2(
    INodeContainer dictionary,
    IBufferOperations resources,
    IAnnotationCollection2 stream,
    INumericValue whitePointTag,
    INumericValue blackPointTag,
    INumericValue rangeTag,
    IItemList3 mMatrix,
    byte[] template)
    : base(dictionary, resources, stream)
  {
    if (whitePointTag == null)
      throw new ArgumentNullException(StringTable5.Lookup(-844164181));
    if (blackPointTag == null)
      throw new ArgumentNullException(StringTable5.Lookup(-844164176));
    if (rangeTag == null)
      throw new ArgumentNullException(StringTable5.Lookup(-844161979));
    if (mMatrix == null)
      throw new ArgumentNullException(StringTable5.Lookup(-844161974));
    if (template == null)
      throw new ArgumentNullException(StringTable5.Lookup(-844161953));
    switch (whitePointTag.GetInt())
    {
      case 1:
      case 2:
      case 4:
      case 8:
      case 12:
      case 16:
        break;
      default:
        throw new ArgumentException(StringTable5.Lookup(-844161948));
    }
    switch (blackPointTag.GetInt())
    {
      case 1:
      case 2:
      case 4:
      case 8:
      case 12:
      case 16:
      case 24:
      case 32:
        break;
      default:
        throw new ArgumentException(StringTable5.Lookup(-844161924));
    }
    switch (rangeTag.GetInt())
    {
      case 2:
      case 4:
      case 8:
        break;
      default:
        throw new ArgumentException(StringTable5.Lookup(-844162027));
    }
    // Each field is cached under the same dictionary key its getter reads, so GetRange returns
    // blackPointTag and GetDomain returns whitePointTag.
    this.range = blackPointTag;
    this.domain = whitePointTag;
    this.size = rangeTag;
    this.filters = mMatrix;
    // Also stores the object that PdfObjectFactory.fpxx builds from the integer 4.
    this.__n0e5adb02bc38ca699b6bf8d1(StringTable5.Lookup(-845037460), (PdfObject) PdfObjectFactory.fpxx(4));
    this.__n0e5adb02bc38ca699b6bf8d1(StringTable5.Lookup(-844162013), (PdfObject) whitePointTag);
    this.__n0e5adb02bc38ca699b6bf8d1(StringTable5.Lookup(-845034253), (PdfObject) blackPointTag);
    this.__n0e5adb02bc38ca699b6bf8d1(StringTable5.Lookup(-844161989), (PdfObject) rangeTag);
    this.__n0e5adb02bc38ca699b6bf8d1(StringTable5.Lookup(-845037291), (PdfObject) mMatrix);
    // The template bytes pass through the Flate block transform, and the result is attached as
    // stream data together with a Flate codec.
    ICodec2 codec = ArrayFactory.Create(FilterKind.Flate);
    IBlockTransform encoder = CipherFactory.Create(FilterKind.Flate);
    this.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(codec, this, new MemoryStream(encoder.Transform(template, new object[0])));
  }

  /// <summary>
  /// Cached after the first read. If the entry is missing, this throws InvalidOperationException
  /// instead of returning null. GetRange, GetSize and GetFilters follow the same pattern with their
  /// own keys.
  /// </summary>
  public INumericValue GetDomain()
  {
    if (this.domain == null)
    {
      this.domain = this.__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-844162013)).__n7cd3014c58b48086f2484ecf();
      if (this.domain == null)
        throw new InvalidOperationException(StringTable5.Lookup(-844161847));
    }
    return this.domain;
  }

  public INumericValue GetRange()
  {
    if (this.range == null)
    {
      this.range = this.__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845034253)).__n7cd3014c58b48086f2484ecf();
      if (this.range == null)
        throw new InvalidOperationException(StringTable5.Lookup(-844161804));
    }
    return this.range;
  }

  public INumericValue GetSize()
  {
    if (this.size == null)
    {
      this.size = this.__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-844161989)).__n7cd3014c58b48086f2484ecf();
      if (this.size == null)
        throw new InvalidOperationException(StringTable5.Lookup(-844161904));
    }
    return this.size;
  }

  public IItemList3 GetFilters()
  {
    if (this.filters == null)
    {
      this.filters = this.__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845037291)).__n11a3872c28fcfe6b207b95d2();
      if (this.filters == null)
        throw new InvalidOperationException(StringTable5.Lookup(-844161871));
    }
    return this.filters;
  }

  /// <summary>
  /// Three cases apply. If the key is present and nothing is cached, the entry is read as either an
  /// array or a single object. If the key is absent, an empty array is returned and reassigned on
  /// each such call. Otherwise the cached array is returned. The checks match the constructor:
  /// array members need dimension 1 and count 1, a single function only dimension 1. An object that
  /// is neither form raises NotSupportedException.
  /// </summary>
  public IVector[] GetFunctions()
  {
    if (this.functions == null && this.__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845003022)))
    {
      PdfObject functionsObject = this.__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845003022));
      if (functionsObject == null)
        throw new InvalidOperationException(StringTable5.Lookup(-844161705));
      if (functionsObject.__n5a785295b18b9d9dc573f12f())
      {
        IItemList3 items = functionsObject.__n11a3872c28fcfe6b207b95d2();
        this.functions = new IVector[items.Count()];
        for (int index = 0; index < items.Count(); ++index)
        {
          this.functions[index] = PdfObjectFactory.fqbs(items[index].__nbad25f458777881a9093bb20());
          if (this.functions[index].GetDimension() != 1 || this.functions[index].GetCount() != 1)
            throw new InvalidOperationException(StringTable5.Lookup(-844161685));
        }
      }
      else
      {
        if (!functionsObject.__na9ba3e4f7fefeb85a82d1be0())
          throw new NotSupportedException(StringTable5.Lookup(-844161789));
        this.functions = new IVector[1];
        this.functions[0] = PdfObjectFactory.fqbs(functionsObject.__nbad25f458777881a9093bb20());
        if (this.functions[0].GetDimension() != 1)
          throw new InvalidOperationException(StringTable5.Lookup(-844161685));
      }
    }
    else if (!this.__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845003022)))
      this.functions = new IVector[0];
    return this.functions;
  }
}

internal static class SpecParser
{
  /// <summary>
  /// Only the length and the second character are checked, never the first. Example: "XP" returns
  /// FontNames.feld, "X" returns FontNames.fekr, and "XY" returns an empty string.
  /// </summary>
  public static string Parse(StringBuilder name)
  {
    if (name.Length == 1)
      return FontNames.fekr;
    if (name.Length == 2 && name[1] == 'P')
      return FontNames.feld;
    return string.Empty;
  }
}

internal static class ShortSpecParser
{
  /// <summary>
  /// Same shape as SpecParser, but the second-character test is for a lowercase 's'. Example: "Xs"
  /// returns FontNames.fekn.
  /// </summary>
  public static string Parse(StringBuilder name)
  {
    if (name.Length == 1)
      return FontNames.fejz;
    if (name.Length == 2 && name[1] == 's')
      return FontNames.fekn;
    return string.Empty;
  }
}

internal sealed partial class ImageEncoder3
{
  /// <summary>
  /// GDI+ conversion from an EMF handle to WMF bytes. It is called twice: first with size 0 and a
  /// null buffer to learn the byte count, then with a buffer of that size.
  /// </summary>
  [DllImport("gdiplus.dll", EntryPoint = "GdipEmfToWmfBits")]
  private static extern uint EmfToWmfBits(
    IntPtr hEmf,
    uint cbData16,
    byte[] pData16,
    int iMapMode,
    ImageEncoder3.WmfConversionMode eFlags);

  [DllImport("gdi32.dll", EntryPoint = "SetMetaFileBitsEx")]
  private static extern IntPtr SetMetaFileBits(uint cbBuffer, byte[] lpData);

  [DllImport("gdi32.dll", EntryPoint = "CopyMetaFile")]
  private static extern IntPtr CopyMetaFile(IntPtr hmfSrc, string lpszFile);

  [DllImport("gdi32.dll", EntryPoint = "DeleteMetaFile")]
  private static extern bool DeleteMetaFile(IntPtr hmf);

  [DllImport("gdi32.dll", EntryPoint = "DeleteEnhMetaFile")]
  private static extern bool DeleteEnhMetaFile(IntPtr hmf);

  /// <summary>
  /// These values match the GDI mapping-mode constants for isotropic and anisotropic mapping.
  /// </summary>
  private static int IsotropicMapMode = 7;
  private static int AnisotropicMapMode = 8;

  /// <summary>
  /// Records the page into an in-memory EMF, using a 32bpp bitmap of the box's rounded size only as
  /// the reference device context. The EMF is written as is, or converted to WMF when format is
  /// Wmf. An existing output file is deleted first.
  /// </summary>
  public void SaveToFile(ResizableBox gsWrapper, string outFile, CompressionKind format)
  {
    if (File.Exists(outFile))
      File.Delete(outFile);
    Bitmap bitmap = new Bitmap(gsWrapper.GetRoundedWidth(), gsWrapper.GetRoundedHeight(), PixelFormat.Format32bppArgb);
    Graphics graphics1 = Graphics.FromImage((Image) bitmap);
    IntPtr hdc = graphics1.GetHdc();
    MemoryStream memoryStream = new MemoryStream();
    Metafile metafile = null;
    Graphics graphics2 = null;
    // Tracks whether the device context has been released, so the finally block never releases it
    // twice.
    bool hdcReleased = false;
    try
    {
      metafile = new Metafile((Stream) memoryStream, hdc, new Rectangle(0, 0, bitmap.Width, bitmap.Height), MetafileFrameUnit.Pixel, EmfType.EmfOnly);
      graphics2 = Graphics.FromImage((Image) metafile);
      new PageRenderer5(null).Render(gsWrapper, graphics2, null);
      // Disposing the metafile's Graphics ends the recording, so the EMF is complete before its
      // handle or bytes are used.
      graphics2.Dispose();
      graphics1.ReleaseHdc(hdc);
      hdcReleased = true;
      if (format == CompressionKind.Wmf)
      {
        // The EMF handle and the WMF handle built from the converted bytes are both deleted
        // explicitly with the GDI calls below.
        IntPtr henhmetafile = metafile.GetHenhmetafile();
        int iMapMode = ImageEncoder3.AnisotropicMapMode;
        ImageEncoder3.WmfConversionMode eFlags = ImageEncoder3.WmfConversionMode.EmbedEmf;
        uint cbData16 = ImageEncoder3.EmfToWmfBits(henhmetafile, 0U, (byte[]) null, iMapMode, eFlags);
        byte[] numArray = new byte[(long) cbData16];
        ImageEncoder3.EmfToWmfBits(henhmetafile, cbData16, numArray, iMapMode, eFlags);
        IntPtr hmf = ImageEncoder3.SetMetaFileBits(cbData16, numArray);
        // CopyMetaFile writes the WMF to outFile and returns a handle to the copy. A zero handle
        // means the write failed.
        IntPtr num = ImageEncoder3.CopyMetaFile(hmf, outFile);
        ImageEncoder3.DeleteMetaFile(hmf);
        ImageEncoder3.DeleteEnhMetaFile(henhmetafile);
        if (num == IntPtr.Zero)
        {
          // The bitmap and its Graphics are disposed before throwing, because the disposal after
          // the finally block is skipped by the exception.
          graphics1.Dispose();
          bitmap.Dispose();
          throw new MetafileConversionException();
        }
        ImageEncoder3.DeleteMetaFile(num);
      }
      else
      {
        // For the EMF case, the recorded bytes are copied to the file unchanged, and
        // FileMode.Create overwrites any existing file.
        FileStream fileStream = new FileStream(outFile, FileMode.Create, FileAccess.Write);
        memoryStream.WriteTo((Stream) fileStream);
        fileStream.Close();
      }
    }
    finally
    {
      graphics2?.Dispose();
      if (!hdcReleased)
        graphics1.ReleaseHdc(hdc);
      metafile?.Dispose();
      memoryStream.Dispose();
    }
    graphics1.Dispose();
    bitmap.Dispose();
  }

  /// <summary>
  /// Works the same way as SaveToFile but writes into the caller's stream, without seeking or
  /// closing it. The WMF path goes through a temporary file because CopyMetaFile can only write to
  /// a file name.
  /// </summary>
  public void SaveToStream(ResizableBox gsWrapper, Stream stream, CompressionKind format)
  {
    Bitmap bitmap = new Bitmap(gsWrapper.GetRoundedWidth(), gsWrapper.GetRoundedHeight(), PixelFormat.Format32bppArgb);
    Graphics graphics1 = Graphics.FromImage((Image) bitmap);
    IntPtr hdc = graphics1.GetHdc();
    MemoryStream memoryStream = new MemoryStream();
    Metafile metafile = null;
    Graphics graphics2 = null;
    bool hdcReleased = false;
    try
    {
      metafile = new Metafile((Stream) memoryStream, hdc, new Rectangle(0, 0, bitmap.Width, bitmap.Height), MetafileFrameUnit.Pixel, EmfType.EmfOnly);
      graphics2 = Graphics.FromImage((Image) metafile);
      new PageRenderer5(null).Render(gsWrapper, graphics2, null);
      graphics2.Dispose();
      graphics1.ReleaseHdc(hdc);
      hdcReleased = true;
      if (format == CompressionKind.Wmf)
      {
        IntPtr henhmetafile = metafile.GetHenhmetafile();
        int iMapMode = ImageEncoder3.AnisotropicMapMode;
        ImageEncoder3.WmfConversionMode eFlags = ImageEncoder3.WmfConversionMode.EmbedEmf;
        uint cbData16 = ImageEncoder3.EmfToWmfBits(henhmetafile, 0U, (byte[]) null, iMapMode, eFlags);
        byte[] numArray1 = new byte[(long) cbData16];
        ImageEncoder3.EmfToWmfBits(henhmetafile, cbData16, numArray1, iMapMode, eFlags);
        IntPtr hmf = ImageEncoder3.SetMetaFileBits(cbData16, numArray1);
        string tempFileName = Path.GetTempFileName();
        try
        {
          IntPtr num = ImageEncoder3.CopyMetaFile(hmf, tempFileName);
          ImageEncoder3.DeleteMetaFile(hmf);
          ImageEncoder3.DeleteEnhMetaFile(henhmetafile);
          if (num == IntPtr.Zero)
          {
            graphics1.Dispose();
            bitmap.Dispose();
            throw new MetafileConversionException();
          }
          ImageEncoder3.DeleteMetaFile(num);
          FileStream fileStream = File.OpenRead(tempFileName);
          byte[] buffer;
          try
          {
            // The buffer is sized to the temporary file's length, and the whole file is read in
            // one call.
            buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);
          }
          finally
          {
            fileStream.Dispose();
          }
          stream.Write(buffer, 0, buffer.Length);
        }
        finally
        {
          // The temporary file is deleted whether or not the copy and read succeed.
          File.Delete(tempFileName);
        }
      }
      else
        stream.Write(memoryStream.ToArray(), 0, (int) memoryStream.Length);
    }
    finally
    {
      graphics2?.Dispose();
      if (!hdcReleased)
        graphics1.ReleaseHdc(hdc);
      metafile?.Dispose();
      memoryStream.Dispose();
    }
    graphics1.Dispose();
    bitmap.Dispose();
  }
}

/// <summary>
/// Registers its names and an alias in the constructor. GetItems then uses that alias to find
/// elements and emits one binding per qualifying element.
/// </summary>
internal sealed class ItemListProvider2 : NamedProvider, IItemProvider
{
  public ItemListProvider2()
    : base(StringTable5.Lookup(-845015389), StringTable5.Lookup(-845015383))
  {
    this.gqsr(StringTable5.Lookup(-845015229));
    this.SetAliases(new string[] { StringTable5.Lookup(-844717856) });
  }

  /// <summary>
  /// An element qualifies when it has no children of the kind selected by fgro, or when at least
  /// one such child has neither of two other kinds of descendant. Example: with two children, where
  /// one lacks both kinds, the element gets one binding. If every child has either kind, the
  /// element gets no binding.
  /// </summary>
  internal override IList<ElementBinding> GetItems(Context4 context)
  {
    List<ElementBinding> bindingList = new List<ElementBinding>();
    using (IEnumerator<HtmlElement> enumerator = context.gwwj(StringTable5.Lookup(-844717856)).Select<Element6, HtmlElement>((Func<Element6, HtmlElement>) (entry => entry as HtmlElement)).GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        HtmlElement current = enumerator.Current;
        Element6[] array = current.fgro(StringTable5.Lookup(-844717863)).ToArray<Element6>();
        ObjectKindWrapper operations = new ObjectKindWrapper(current);
        if (((IEnumerable<Element6>) array).Any<Element6>())
        {
          if (((IEnumerable<Element6>) array).Where<Element6>((Func<Element6, bool>) (child =>
          {
            return !child.fgro(StringTable5.Lookup(-844683860)).Any<Element6>() && !child.fgro(StringTable5.Lookup(-845015396)).Any<Element6>();
          })).Any<Element6>())
            bindingList.Add(new ElementBinding((NamedProvider) this, this.gqss(), operations));
        }
        else
          bindingList.Add(new ElementBinding((NamedProvider) this, this.gqss(), operations));
      }
    }
    return (IList<ElementBinding>) bindingList;
  }
}

/// <summary>
/// Adapts an ITreeWalker to IEnumerator. Each MoveNext advances the walker, and Current reads the
/// walker's current node.
/// </summary>
internal sealed class LazyEnumerator : IEnumerator<Node3>, IDisposable, IEnumerator
{
  private ITreeWalker walker;

  public LazyEnumerator(ITreeWalker stream)
  {
    ArgumentGuard.ThrowIfNull((object) stream, StringTable5.Lookup(-845001941));
    this.walker = stream;
  }

  public void Dispose()
  {
    // Dispose can be called more than once. The walker is disposed once and then nulled, so after
    // Dispose the other members fail with a NullReferenceException.
    if (this.walker == null)
      return;
    this.walker.Dispose();
    this.walker = (ITreeWalker) null;
  }

  /// <summary>
  /// Returns false as soon as NextNode returns null, which ends enumeration.
  /// </summary>
  public bool MoveNext() => this.walker.NextNode() != null;

  /// <summary>
  /// Resets by moving the walker's current node back to its hlxt node.
  /// </summary>
  public void Reset() => this.walker.CurrentNode = this.walker.hlxt;

  public Node3 Current => this.walker.CurrentNode;

  object IEnumerator.Current => (object) this.Current;
}

[Serializable]
internal class ArrayCommandBase : ActionBase2
{
  /// <summary>
  /// Each thread lazily builds its own array of nine action instances. Instances are therefore
  /// never shared across threads.
  /// </summary>
  private static ThreadLocal<ActionBase2[]> commands = new ThreadLocal<ActionBase2[]>((Func<ActionBase2[]>) (() => new ActionBase2[9]
  {
    (ActionBase2) new ObjectSerializer(),
    (ActionBase2) new IndexedLoadAction(),
    (ActionBase2) new ArraySetCommand(),
    (ActionBase2) new xsp(),
    (ActionBase2) new RangeInsertOperation(),
    (ActionBase2) new CollectionSurrogate(),
    (ActionBase2) new ConcatOperator(),
    (ActionBase2) new ForEachOperator(),
    (ActionBase2) new gmb()
  }));

  /// <summary>
  /// Returns the same array for every call on a given thread, so changes a caller makes to it are
  /// seen by later calls on that thread.
  /// </summary>
  public override ActionBase2[] Flatten() => ArrayCommandBase.commands.Value;

  public override bool Apply(EvalStack context)
  {
    // Always throws. The message is a looked-up string followed by the runtime type name.
    throw new Exception(StringTable5.Lookup(-845034711) + this.GetType()?.ToString());
  }
}

/// <summary>
/// Error entries with codes 2501 to 2509, each paired with a message from StringTable5. The fields
/// are public, static and not read-only.
/// </summary>
internal sealed class ErrorCatalog
{
  public static ErrorInfo3 Error2501 = new ErrorInfo3(2501, StringTable5.Lookup(-844875776));
  public static ErrorInfo3 Error2502 = new ErrorInfo3(2502, StringTable5.Lookup(-844875527));
  public static ErrorInfo3 Error2503 = new ErrorInfo3(2503, StringTable5.Lookup(-844875615));
  public static ErrorInfo3 Error2504 = new ErrorInfo3(2504, StringTable5.Lookup(-844875452));
  public static ErrorInfo3 Error2505 = new ErrorInfo3(2505, StringTable5.Lookup(-844875421));
  public static ErrorInfo3 Error2506 = new ErrorInfo3(2506, StringTable5.Lookup(-844875400));
  public static ErrorInfo3 Error2507 = new ErrorInfo3(2507, StringTable5.Lookup(-844875290));
  public static ErrorInfo3 Error2508 = new ErrorInfo3(2508, StringTable5.Lookup(-844875362));
  public static ErrorInfo3 Error2509 = new ErrorInfo3(2509, StringTable5.Lookup(-844875165));
}
