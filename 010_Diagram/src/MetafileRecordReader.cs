/*
 * Replays a stream of metafile records from the document as drawing calls on Canvas and changes to
 * the drawing state from GetState(). DrawContent starts at the offset from hfb() and reads each
 * record's 32-bit size, counted in 16-bit words, and its 16-bit function code. ProcessRecord then
 * dispatches on that code, and each handler reads its parameters from the shared reader field.
 * After every record the stream is moved to the record's computed end, however much the handler
 * consumed. Created pens, brushes, fonts, regions and palettes are added with AddCommand, and
 * later records refer to them by index through GetCommandQueue.
 */
using System;
using System.Drawing;

#nullable disable
internal class MetafileRecordReader : ShapeDrawer2
{
  /// <summary>
  /// Shared by all record handlers and assigned only in DrawContent, so it is null before drawing
  /// starts.
  /// </summary>
  private BinaryShapeReader reader;

  public MetafileRecordReader()
  {
  }

  protected override void DrawContent()
  {
    System.IO.Stream wmf = this.GetDocument().hfa();
    wmf.Position = (long) this.GetDocument().hfb();
    this.reader = new BinaryShapeReader(wmf);
    while (wmf.Position < wmf.Length)
    {
      int num = this.reader.ReadInt32();
      cte recordFunction = (cte) this.reader.ReadUInt16();
      int position1 = (int) wmf.Position;
      // The size counts 16-bit words, including the 6-byte header (4-byte size plus 2-byte
      // function). For example, a size of 4 gives 4 * 2 - 6 = 2 payload bytes. The long arithmetic
      // keeps large word counts from overflowing.
      long size = (long) num * 2L - 6L;
      // A header claiming fewer than 3 words, or a payload longer than the rest of the stream,
      // stops the replay.
      if (size < 0L || size > wmf.Length - wmf.Position)
        break;
      int count = (int) size;
      if (!this.ProcessRecord(recordFunction, count))
        break;
      // The record end is computed from the position just after the header. A negative result,
      // which can come from the int cast of the position, stops the loop.
      int position2 = position1 + count;
      if (position2 < 0)
        break;
      // Moving to the record end keeps parsing aligned when a handler reads fewer bytes than the
      // record holds, or when an unhandled function reads none.
      if (wmf.Position != (long) position2)
        wmf.Position = (long) position2;
    }
  }

  /// <summary>
  /// Returns false only for Eof, and every other function continues the replay. Unlisted functions
  /// read nothing and are skipped by DrawContent. The parameter f is the payload byte count and is
  /// used only by the bitmap records.
  /// </summary>
  protected virtual bool ProcessRecord(cte e, int f)
  {
    switch (e)
    {
      case cte.Eof:
        return false;
      case cte.SaveDC:
        this.PushState();
        break;
      case cte.CreatePalette:
        this.CreatePalette();
        break;
      case cte.SetBkMode:
        this.ApplyLayer((EnumKind) this.reader.ReadInt16());
        break;
      case cte.SetMapMode:
        this.ApplyStyle((CharsetKind) this.reader.ReadInt16());
        break;
      case cte.SetRop2:
        this.SetRasterOperation();
        break;
      case cte.SetPolyFillMode:
        this.SetPolyFillMode();
        break;
      case cte.SetTextCharExtra:
        this.SetTextCharExtra();
        break;
      case cte.RestoreDC:
        this.PopState();
        break;
      case cte.InvertRegion:
        this.InvertRegion();
        break;
      case cte.PaintRegion:
        this.PaintRegion();
        break;
      case cte.SelectClipRegion:
        this.SelectClipRegion();
        break;
      case cte.SelectObject:
        this.SetIndex((int) this.reader.ReadUInt16());
        break;
      case cte.SetTextAlign:
        this.SetFormat((AimKind) this.reader.ReadUInt16());
        break;
      case cte.DibCreatePatternBrush:
        this.CreateDibPatternBrush();
        break;
      case cte.DeleteObject:
        this.AddIndexedCommand((int) this.reader.ReadUInt16());
        break;
      case cte.CreatePatternBrush:
        this.CreatePatternBrush();
        break;
      case cte.SetBkColor:
        this.SetColor(this.reader.ukw());
        break;
      case cte.SetTextColor:
        this.SetFillColor(this.reader.ukw());
        break;
      case cte.SetWindowOrg:
        this.MoveTo(this.reader.ukq());
        break;
      case cte.SetWindowExt:
        this.ScaleTo(this.reader.uks());
        break;
      case cte.SetViewportOrg:
        this.MoveToPoint(this.reader.ukq());
        break;
      case cte.SetViewportExt:
        this.SetSizeAndApply(this.reader.uks());
        break;
      case cte.OffsetWindowOrg:
        this.OffsetWindowOrigin();
        break;
      case cte.OffsetViewportOrg:
        this.OffsetViewportOrigin();
        break;
      case cte.LineTo:
        this.SetPositionWithClip(this.reader.ukq());
        break;
      case cte.MoveTo:
        this.SetPositionNoClip(this.reader.ukq());
        break;
      case cte.OffsetClipRgn:
        this.TranslateBy(this.reader.uks());
        break;
      case cte.FillRegion:
        this.FillRegion();
        break;
      case cte.CreatePenIndirect:
        this.CreatePen();
        break;
      case cte.CreateFontIndirect:
        this.CreateFont();
        break;
      case cte.CreateBrushIndirect:
        this.CreateBrush();
        break;
      case cte.Polygon:
        this.Polygon();
        break;
      case cte.Polyline:
        this.Polyline();
        break;
      case cte.ScaleWindowExt:
        // Both scale records take the current extent (the state's window size or the bounds size),
        // scale it with ScaleExtent and apply the result.
        this.ScaleTo(this.ScaleExtent(this.GetState().uad().Size));
        break;
      case cte.ScaleViewportExt:
        this.ResizeTo(this.ScaleExtent(this.GetBounds().Size));
        break;
      case cte.ExcludeClipRect:
        this.CloseRectangle(this.reader.uku());
        break;
      case cte.IntersectClipRect:
        this.OpenRectangle(this.reader.uku());
        break;
      case cte.Ellipse:
        this.Ellipse();
        break;
      case cte.Rectangle:
        this.ClipRect(this.reader.uku());
        break;
      case cte.SetPixel:
        this.SetPixel();
        break;
      case cte.FrameRegion:
        this.FrameRegion();
        break;
      case cte.TextOut:
        this.TextOut();
        break;
      case cte.PolyPolygon:
        this.PolyPolygon();
        break;
      case cte.RoundRect:
        this.RoundRect();
        break;
      case cte.PatBlt:
        this.PatBlt();
        break;
      case cte.Escape:
        this.Escape();
        break;
      case cte.CreateRegion:
        this.CreateRegion();
        break;
      case cte.Arc:
        this.Arc();
        break;
      case cte.Pie:
        this.Pie();
        break;
      case cte.Chord:
        this.Chord();
        break;
      case cte.DibBitBlt:
        this.DibBitBlt(f);
        break;
      case cte.ExtTextOut:
        this.ExtTextOut();
        break;
      case cte.DibStretchBlt:
        this.DibStretchBlt(f);
        break;
      case cte.StretchDib:
        this.StretchDib(f);
        break;
    }
    return true;
  }

  private void FillRegion()
  {
    // The region index comes first, then the brush index. The region is fetched from the object
    // table, and the cast throws if that slot holds another object type.
    int regionIndex = (int) this.reader.ReadUInt16();
    int brushIndex = (int) this.reader.ReadUInt16();
    aun mo = (aun) this.GetCommandQueue()[regionIndex];
    Canvas.__n3c7b7f191d20f014d1a1202c(mo, (LineStyle2) null, this.GetState().tzz(brushIndex));
  }

  private void FrameRegion()
  {
    int num1 = (int) this.reader.ReadUInt16();
    int objIndex = (int) this.reader.ReadUInt16();
    // The first 16-bit value after the brush index is discarded, and the second becomes the width
    // of the line style built from the brush.
    this.reader.ReadInt16();
    int num2 = (int) this.reader.ReadInt16();
    LineStyle2 fd = new LineStyle2(this.GetState().tzz(objIndex), (float) num2);
    aun mo = (aun) this.GetCommandQueue()[num1];
    Canvas.__n3c7b7f191d20f014d1a1202c(mo, fd, (MarkupNode) null);
  }

  private void InvertRegion()
  {
    aun mo = (aun) this.GetCommandQueue()[(int) this.reader.ReadUInt16()];
    // The region is drawn with a black LineStyle2 and a null fill argument.
    Canvas.__n3c7b7f191d20f014d1a1202c(mo, new LineStyle2(ArgbColor.Black), (MarkupNode) null);
  }

  private void PaintRegion()
  {
    aun mo = (aun) this.GetCommandQueue()[(int) this.reader.ReadUInt16()];
    Canvas.__n3c7b7f191d20f014d1a1202c(mo, (LineStyle2) null, this.GetState().tzy());
  }

  private void OffsetWindowOrigin()
  {
    PointF location = this.GetState().uad().Location;
    PointF pointF = this.reader.ukq();
    // The offset is added to the state's current window origin, and then uav is called on the
    // state.
    this.GetState().tzu(new PointF(location.X + pointF.X, location.Y + pointF.Y));
    this.GetState().uav();
  }

  private void OffsetViewportOrigin()
  {
    PointF location = this.GetBounds().Location;
    PointF pointF = this.reader.ukq();
    this.SetOrigin(new PointF(location.X + pointF.X, location.Y + pointF.Y));
    this.GetState().uav();
  }

  /// <summary>
  /// The record holds four 16-bit values read as y-denominator, y-numerator, x-denominator,
  /// x-numerator. For example, a width of 100 with x-numerator 3 and x-denominator 2 becomes 150. A
  /// zero denominator throws before any division.
  /// </summary>
  private SizeF ScaleExtent(SizeF e)
  {
    int num1 = (int) this.reader.ReadInt16();
    int num2 = (int) this.reader.ReadInt16();
    int num3 = (int) this.reader.ReadInt16();
    int num4 = (int) this.reader.ReadInt16();
    if (num1 == 0 || num3 == 0)
      throw new InvalidOperationException(StringTable.GetString2(-231350359));
    return new SizeF(e.Width * num4 / num3, e.Height * num2 / num1);
  }

  private void CreatePalette()
  {
    // The palette payload is not read, but the entry still takes a slot in the object table, so
    // later object indices stay aligned.
    cdm palette = new cdm();
    this.AddCommand((IIndexedValue) palette);
  }

  private void CreateRegion()
  {
    aun region = new aun();
    region.mws(this.reader);
    this.AddCommand((IIndexedValue) region);
  }

  private void CreatePen()
  {
    cdm pen = new cdm();
    pen.vfy(this.reader);
    this.AddCommand((IIndexedValue) pen);
  }

  private void CreateBrush()
  {
    FillPattern brush = new FillPattern();
    brush.ReadHeader(this.reader);
    this.AddCommand((IIndexedValue) brush);
  }

  private void CreateFont()
  {
    FontRecord font = new FontRecord();
    font.ReadFromBinary(this.reader);
    this.AddCommand((IIndexedValue) font);
  }

  private void CreatePatternBrush()
  {
    FillPattern brush = new FillPattern();
    brush.ReadPatternBytes(this.reader);
    this.AddCommand((IIndexedValue) brush);
  }

  private void CreateDibPatternBrush()
  {
    // The first 32-bit value is read and discarded before the brush reads its data.
    this.reader.ReadInt32();
    FillPattern brush = new FillPattern();
    brush.ReadTrailingBytes(this.reader);
    this.AddCommand((IIndexedValue) brush);
  }

  private void SetPolyFillMode()
  {
    this.GetState().tzu((FillMode2) this.reader.ReadUInt16());
  }

  private void SetRasterOperation()
  {
    this.GetState().tzu((UInt16TypeKind) this.reader.ReadUInt16());
  }

  private void SetTextCharExtra()
  {
    int num = (int) this.reader.ReadInt16();
    this.GetState().tzv(num);
  }

  private void TextOut()
  {
    int num = (int) this.reader.ReadUInt16();
    string str = this.ReadText(num);
    // The text bytes are followed by padding to an even position. For example, a 5-byte string
    // ends at an odd offset, so one byte is skipped before the point is read.
    if (DataConversionHelper.IsOddValue(this.reader.BaseStream.Position))
      this.reader.BaseStream.Position += 1L;
    PointF pt = this.reader.ukq();
    Canvas.__nb8a9c70371a5407e8c048440(pt, str);
  }

  private void ExtTextOut()
  {
    PointF pointF = this.reader.ukq();
    int num = (int) this.reader.ReadUInt16();
    // A rectangle follows only when the flags are nonzero. Any trailing data after the text is
    // skipped by DrawContent's realignment.
    int flags = (int) this.reader.ReadInt16();
    RectangleF empty = RectangleF.Empty;
    if (flags != 0)
      empty = this.reader.ukt();
    if (num != 0)
    {
      string str = this.ReadText(num);
      Canvas.__nb8a9c70371a5407e8c048440(pointF, str);
    }
    else
    {
      // With no text, the rectangle is passed to Canvas only when flag bit 2 is set.
      if ((flags & 2) == 0)
        return;
      Canvas.__ndf3edb8390790e39afc44db1(empty);
    }
  }

  private string ReadText(int length)
  {
    byte[] numArray = this.reader.ReadBytes(length);
    // With charset 2, or a face name containing special characters, each byte is mapped one by one
    // through SymbolConverter.ToPrivateArea. Otherwise the font's own encoding decodes the bytes.
    if (this.GetState().uab().GetCharset() != 2 && !SymbolConverter.ContainsSpecialChars(this.GetState().uab().GetFaceName()))
      return this.GetState().uab().GetEncoding().GetString(numArray);
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    foreach (byte num in numArray)
    {
      char ch = (char) ((int) num & (int) byte.MaxValue);
      stringBuilder.Append(SymbolConverter.ToPrivateArea((int) ch));
    }
    return stringBuilder.ToString();
  }

  private void SetPixel()
  {
    ArgbColor color = this.reader.ukw();
    PointF point = this.reader.ukq();
    Canvas.__n3c7b7f191d20f014d1a1202c(point, color);
  }

  private void Polyline()
  {
    Canvas.__n39066b20a1bc527cfed0bebf(this.reader.ukx());
  }

  private void Polygon()
  {
    Canvas.__nb8a9c70371a5407e8c048440(this.reader.ukx());
  }

  private void PolyPolygon()
  {
    Canvas.__n3c7b7f191d20f014d1a1202c(this.reader.uky());
  }

  private void Arc()
  {
    PointF point1 = this.reader.ukq();
    PointF point2 = this.reader.ukq();
    RectangleF bbox = this.reader.uku();
    // Arc passes the two points in the order they were read, while Pie and Chord below pass the
    // second point before the first.
    Canvas.__n3c7b7f191d20f014d1a1202c(bbox, point1, point2);
  }

  private void Ellipse()
  {
    Canvas.__n39066b20a1bc527cfed0bebf(this.reader.uku());
  }

  private void Pie()
  {
    PointF pointF1 = this.reader.ukq();
    PointF pointF2 = this.reader.ukq();
    RectangleF bbox = this.reader.uku();
    Canvas.__n39066b20a1bc527cfed0bebf(bbox, pointF2, pointF1);
  }

  private void Chord()
  {
    PointF pointF1 = this.reader.ukq();
    PointF pointF2 = this.reader.ukq();
    Canvas.__nb8a9c70371a5407e8c048440(this.reader.uku(), pointF2, pointF1);
  }

  private void RoundRect()
  {
    SizeF corner = this.reader.uks();
    RectangleF bounds = this.reader.uku();
    Canvas.__n3c7b7f191d20f014d1a1202c(bounds, corner);
  }

  private void StretchDib(int e)
  {
    this.reader.ReadUInt16();
    this.reader.ReadUInt16();
    this.reader.ReadUInt16();
    // The payload minus the 22 bytes of fixed fields is passed on as the bitmap's byte count.
    // DibStretchBlt below subtracts 20, because it skips one fewer 16-bit value.
    this.ReadBitmapRects(e - 22);
  }

  private void DibStretchBlt(int e)
  {
    this.reader.ReadUInt16();
    this.reader.ReadUInt16();
    this.ReadBitmapRects(e - 20);
  }

  private void ReadBitmapRects(int e)
  {
    RectangleF dstRect = this.reader.ukv();
    RectangleF srcRect = this.reader.ukv();
    this.DrawBitmap(e, dstRect, srcRect);
  }

  private void DrawBitmap(int e, RectangleF f, RectangleF i)
  {
    // A non-positive byte count means the record has no bitmap, and nothing is drawn.
    if (e <= 0)
      return;
    byte[] buf = ImageFormatDetector.WrapWithPlaceableHeader(this.reader, e);
    Canvas.__n3c7b7f191d20f014d1a1202c(f, i, buf);
  }

  private void DibBitBlt(int e)
  {
    // HasBitmap chooses between the two layouts of this record. With a bitmap, a 32-bit value is
    // skipped, the next two values are used as y and x of a rectangle sized like the one read
    // after them, and 16 fixed bytes are taken off the count. Without a bitmap, the first 32-bit
    // value is the raster operation, and only PatCopy fills the rectangle.
    if (HasBitmap(e, cte.DibBitBlt))
    {
      this.reader.ReadInt32();
      float num1 = (float) this.reader.ReadUInt16();
      float num2 = (float) this.reader.ReadUInt16();
      RectangleF dstRect = this.reader.ukv();
      RectangleF rectangleF = new RectangleF(num2, num1, dstRect.Width, dstRect.Height);
      this.DrawBitmap(e - 16, rectangleF, dstRect);
    }
    else
    {
      ImageKind2 num1 = (ImageKind2) this.reader.ReadInt32();
      this.reader.ReadUInt16();
      this.reader.ReadUInt16();
      this.reader.ReadUInt16();
      RectangleF dstRect = this.reader.ukv();
      if (num1 == ImageKind2.PatCopy)
        Canvas.__n2ba16aaa2bf57038a063261d(dstRect);
    }
  }

  private void Escape()
  {
    // Both values are read and discarded, and the rest of the escape payload is skipped by
    // realignment.
    this.reader.ReadInt16();
    int num = (int) this.reader.ReadUInt16();
  }

  private void PatBlt()
  {
    this.reader.ReadInt32();
    Canvas.__n2ba16aaa2bf57038a063261d(this.reader.ukv());
  }

  private void SelectClipRegion()
  {
    int index = (int) this.reader.ReadUInt16();
    object obj = this.GetCommandQueue()[index];
    // An index holding something other than a region resets the clip to the current bounds. A
    // region sets the clip to the union of its rectangles, and an empty rectangle list leaves the
    // clip unchanged.
    if (!(obj is aun))
    {
      this.GetState().tzu(new Region(this.GetBounds()));
    }
    else
    {
      aun mo = (aun) obj;
      System.Collections.ArrayList arrayList = mo.mwt();
      if (arrayList.Count <= 0)
        return;
      this.GetState().tzu(new Region((RectangleF) arrayList[0]));
      for (int index1 = 1; index1 < arrayList.Count; ++index1)
        this.GetState().uay().Union((RectangleF) arrayList[index1]);
    }
  }

  protected BinaryShapeReader GetReader()
  {
    // Gives subclasses the same reader the record handlers use, and returns null until DrawContent
    // has run.
    return this.reader;
  }

  private static bool HasBitmap(int e, cte f)
  {
    // (e + 6) / 2 turns the payload bytes back into the total record size in words. This is
    // compared with the function code's high byte plus 3. For example, a high byte h with e = 2h
    // gives h + 3 on both sides, so the record is treated as having no bitmap.
    return (e + 6) / 2 != ((int) f >> 8) + 3;
  }
}
