/*
 * Parses a Windows metafile record stream from the surface and turns each record into calls on the
 * drawing state and the Renderer. RenderContent reads each record header, passes the function and
 * data length to ExecuteRecord, and then moves the stream to the next record no matter how many
 * bytes the handler read. Handlers share the single reader field, so they must read their fields
 * in record order. Create records add objects through AddOperation. The region handlers look
 * objects up by index in GetOperations(), and the drawing handlers work from the state set by
 * earlier records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

/// <summary>
/// Walks the records of a Windows metafile and applies them to the drawing state and the renderer.
/// </summary>
internal class BoundsVisitor : ContentRenderer2
{
    /// <summary>
    /// Created fresh on each RenderContent call; it is null until the first call, so Reader()
    /// returns null before then.
    /// </summary>
    private GeometryReader2 reader;

    /// <summary>
    /// Loops until the stream ends, an EndOfFile record arrives, or a header gives a negative data
    /// length.
    /// </summary>
    protected override void RenderContent()
    {
        Stream stream = GetSurface().GetStream();
        // Starts at the surface's stream offset rather than at zero.
        stream.Position = GetSurface().GetStreamOffset();
        reader = new GeometryReader2(stream);
        while (stream.Position < stream.Length)
        {
            // The record size counts 16-bit words and includes the six-byte header of size and
            // function.
            int recordSize = reader.ReadInt32();
            ushort function = reader.ReadUInt16();
            RecordFunction recordFunction = (RecordFunction)function;
            // Taken after the header, so it marks the first data byte.
            int recordStart = (int)stream.Position;
            // Example: a size of 5 words gives 5 * 2 - 6 = 4 data bytes. A size below 3 gives a
            // negative value and stops the loop.
            int recordDataSize = recordSize * 2 - 6;
            if (recordDataSize < 0)
                break;
            if (!ExecuteRecord(recordFunction, recordDataSize))
                break;
            // Repositioning makes every handler's reading independent of the next record: fields a
            // handler skips, or unhandled functions, are passed over, and a handler that reads
            // past its record is pulled back.
            long nextPosition = (long)recordStart + recordDataSize;
            if (stream.Position != nextPosition)
                stream.Position = nextPosition;
        }
    }

    /// <summary>
    /// Returns false only for EndOfFile, which ends RenderContent's loop. Functions with no case
    /// fall through to true, and RenderContent skips their data. Overrides can add cases but must
    /// keep reading through the shared reader.
    /// </summary>
    protected virtual bool ExecuteRecord(RecordFunction recordFunction, int recordDataSize)
    {
        switch (recordFunction)
        {
            case RecordFunction.EndOfFile:
                return false;
            // State records
            case RecordFunction.SaveDC:
                SaveState();
                break;
            case RecordFunction.RestoreDC:
                RestoreState();
                break;
            case RecordFunction.SetMapMode:
                SetFont((MapMode)reader.ReadInt16());
                break;
            case RecordFunction.SetWindowOrg:
                MoveTo(reader.ReadPointF());
                break;
            case RecordFunction.SetWindowExt:
                ScaleBy(reader.ReadSizeF());
                break;
            case RecordFunction.OffsetWindowOrg:
                ProcessOffsetWindowOrigin();
                break;
            // Reads the scale fractions and applies them to the current state bounds size.
            case RecordFunction.ScaleWindowExt:
                {
                    RectangleF windowBounds = GetState().GetBounds();
                    ScaleBy(ReadScaledSize(windowBounds.Size));
                }
                break;
            case RecordFunction.SetViewportOrg:
                Offset(reader.ReadPointF());
                break;
            case RecordFunction.SetViewportExt:
                ApplySize(reader.ReadSizeF());
                break;
            case RecordFunction.OffsetViewportOrg:
                ProcessOffsetViewportOrigin();
                break;
            // Scales the size returned by GetBounds() and passes it to Resize rather than ScaleBy.
            case RecordFunction.ScaleViewportExt:
                {
                    RectangleF viewportBounds = GetBounds();
                    Resize(ReadScaledSize(viewportBounds.Size));
                }
                break;
            // Object records
            case RecordFunction.CreatePenIndirect:
                ProcessCreatePen();
                break;
            case RecordFunction.CreateBrushIndirect:
                ProcessCreateBrush();
                break;
            case RecordFunction.CreateFontIndirect:
                ProcessCreateFont();
                break;
            case RecordFunction.CreatePatternBrush:
                ProcessCreatePatternBrush();
                break;
            case RecordFunction.DibCreatePatternBrush:
                ProcessCreateDibPatternBrush();
                break;
            case RecordFunction.CreatePalette:
                ProcessCreatePalette();
                break;
            case RecordFunction.CreateRegion:
                ProcessCreateRegion();
                break;
            case RecordFunction.SelectObject:
                SetLineWidth(reader.ReadUInt16());
                break;
            case RecordFunction.DeleteObject:
                AddIntegerOperation(reader.ReadUInt16());
                break;
            // Attribute records
            case RecordFunction.SetBkColor:
                SetStrokeColor(reader.ReadColorTriple());
                break;
            case RecordFunction.SetBkMode:
                SetMatrix((DrawMode)reader.ReadInt16());
                break;
            case RecordFunction.SetTextColor:
                SetFillColor(reader.ReadColorTriple());
                break;
            case RecordFunction.SetTextAlign:
                SetRenderMode((FontWeight)reader.ReadUInt16());
                break;
            case RecordFunction.SetTextCharExtra:
                ProcessSetTextCharExtra();
                break;
            case RecordFunction.SetPolyFillMode:
                ProcessSetPolyFillMode();
                break;
            case RecordFunction.SetROP2:
                ProcessSetRop2();
                break;
            // Drawing records
            case RecordFunction.TextOut:
                ProcessTextOut();
                break;
            case RecordFunction.ExtTextOut:
                ProcessExtTextOut();
                break;
            case RecordFunction.SetPixel:
                ProcessSetPixel();
                break;
            case RecordFunction.MoveTo:
                MoveToPoint(reader.ReadPointF());
                break;
            case RecordFunction.LineTo:
                LineToPoint(reader.ReadPointF());
                break;
            case RecordFunction.Rectangle:
                AppendRectangle(reader.ReadRectangleReversed());
                break;
            case RecordFunction.Polyline:
                ProcessPolyline();
                break;
            case RecordFunction.Polygon:
                ProcessPolygon();
                break;
            case RecordFunction.PolyPolygon:
                ProcessPolyPolygon();
                break;
            case RecordFunction.Ellipse:
                ProcessEllipse();
                break;
            case RecordFunction.RoundRect:
                ProcessRoundRect();
                break;
            case RecordFunction.Arc:
                ProcessArc();
                break;
            case RecordFunction.Pie:
                ProcessPie();
                break;
            case RecordFunction.Chord:
                ProcessChord();
                break;
            case RecordFunction.PatBlt:
                ProcessPatBlt();
                break;
            case RecordFunction.StretchDib:
                ProcessStretchDib(recordDataSize);
                break;
            case RecordFunction.DibStretchBlt:
                ProcessDibStretchBlt(recordDataSize);
                break;
            case RecordFunction.DibBitBlt:
                ProcessDibBitBlt(recordDataSize);
                break;
            case RecordFunction.Escape:
                ProcessEscape();
                break;
            // Clipping and region records
            case RecordFunction.IntersectClipRect:
                StrokeRectangle(reader.ReadRectangleReversed());
                break;
            case RecordFunction.ExcludeClipRect:
                FillRectangle(reader.ReadRectangleReversed());
                break;
            case RecordFunction.OffsetClipRgn:
                TranslateRegion(reader.ReadSizeF());
                break;
            case RecordFunction.FillRegion:
                ProcessFillRegion();
                break;
            case RecordFunction.FrameRegion:
                ProcessFrameRegion();
                break;
            case RecordFunction.InvertRegion:
                ProcessInvertRegion();
                break;
            case RecordFunction.PaintRegion:
                ProcessPaintRegion();
                break;
            case RecordFunction.SelectClipRegion:
                ProcessSelectClipRegion();
                break;
        }
        return true;
    }

    /// <summary>
    /// Reads a region index, then a brush index. The region comes from GetOperations() and the
    /// brush layout from the state, and the region is drawn with a fill and no stroke.
    /// </summary>
    private void ProcessFillRegion()
    {
        int regionIndex = reader.ReadUInt16();
        int brushIndex = reader.ReadUInt16();
        RegionMap region = (RegionMap)GetOperations()[regionIndex];
        Renderer.DrawImage(region, null, GetState().GetLayoutAt(brushIndex));
    }

    /// <summary>
    /// The third 16-bit field is read and discarded, so that the width comes from the fourth. The
    /// region is drawn with a stroke made from the brush layout and width, and with no fill.
    /// </summary>
    private void ProcessFrameRegion()
    {
        int regionIndex = reader.ReadUInt16();
        int brushIndex = reader.ReadUInt16();
        reader.ReadInt16();
        int width = reader.ReadInt16();
        StrokeStyle5 stroke = new StrokeStyle5(GetState().GetLayoutAt(brushIndex), width);
        RegionMap region = (RegionMap)GetOperations()[regionIndex];
        Renderer.DrawImage(region, stroke, null);
    }

    /// <summary>
    /// Draws the region with a black stroke and no fill.
    /// </summary>
    private void ProcessInvertRegion()
    {
        int regionIndex = reader.ReadUInt16();
        RegionMap region = (RegionMap)GetOperations()[regionIndex];
        Renderer.DrawImage(region, new StrokeStyle5(ColorValue9.Black), null);
    }

    /// <summary>
    /// Uses the state's current layout instead of a brush index from the record.
    /// </summary>
    private void ProcessPaintRegion()
    {
        int regionIndex = reader.ReadUInt16();
        RegionMap region = (RegionMap)GetOperations()[regionIndex];
        Renderer.DrawImage(region, null, GetState().GetLayout());
    }

    /// <summary>
    /// Adds the offset to the state bounds location. Example: location (10, 20) with offset (5, -3)
    /// becomes (15, 17). The inverse transform is then updated so later points use the new origin.
    /// </summary>
    private void ProcessOffsetWindowOrigin()
    {
        RectangleF bounds = GetState().GetBounds();
        PointF location = bounds.Location;
        PointF offset = reader.ReadPointF();
        GetState().SetLocation(new PointF(location.X + offset.X, location.Y + offset.Y));
        GetState().UpdateInverseTransform();
    }

    /// <summary>
    /// Same arithmetic as the window version, but it starts from GetBounds() and writes through
    /// SetOrigin before updating the state's inverse transform.
    /// </summary>
    private void ProcessOffsetViewportOrigin()
    {
        RectangleF bounds = GetBounds();
        PointF location = bounds.Location;
        PointF offset = reader.ReadPointF();
        SetOrigin(new PointF(location.X + offset.X, location.Y + offset.Y));
        GetState().UpdateInverseTransform();
    }

    /// <summary>
    /// Reads four 16-bit values in the order y denominator, y numerator, x denominator, x
    /// numerator. Example: size 100 x 40 with x = 3/2 and y = 1/4 gives 150 x 10. The arithmetic
    /// runs on floats after the float width or height is multiplied, so no integer truncation
    /// occurs.
    /// </summary>
    private SizeF ReadScaledSize(SizeF size)
    {
        int yDenominator = reader.ReadInt16();
        int yNumerator = reader.ReadInt16();
        int xDenominator = reader.ReadInt16();
        int xNumerator = reader.ReadInt16();
        // A zero denominator throws, so nothing is applied for that record.
        if (yDenominator == 0 || xDenominator == 0)
        {
            throw new InvalidOperationException(StringDecoder2.DecodeString(1580866558));
        }
        return new SizeF(size.Width * xNumerator / xDenominator, size.Height * yNumerator / yDenominator);
    }

    /// <summary>
    /// Adds an empty PenDefinition without reading the palette data. The record's bytes are skipped
    /// by RenderContent's repositioning.
    /// </summary>
    private void ProcessCreatePalette()
    {
        PenDefinition placeholder = new PenDefinition();
        AddOperation(placeholder);
    }

    /// <summary>
    /// The RegionMap reads its own rectangles from the shared reader before it is added.
    /// </summary>
    private void ProcessCreateRegion()
    {
        RegionMap region = new RegionMap();
        region.ReadRegions(reader);
        AddOperation(region);
    }

    private void ProcessCreatePen()
    {
        PenDefinition pen = new PenDefinition();
        pen.ReadLegacyBinary(reader);
        AddOperation(pen);
    }

    private void ProcessCreateBrush()
    {
        ShapeFillRecord brush = new ShapeFillRecord();
        brush.ReadGradientHeader(reader);
        AddOperation(brush);
    }

    private void ProcessCreateFont()
    {
        FontRecord2 font = new FontRecord2();
        font.ReadFromBinary(reader);
        AddOperation(font);
    }

    /// <summary>
    /// Same object type as ProcessCreateBrush, but filled from bitmap data instead of the gradient
    /// header reader.
    /// </summary>
    private void ProcessCreatePatternBrush()
    {
        ShapeFillRecord brush = new ShapeFillRecord();
        brush.ReadBitmapData(reader);
        AddOperation(brush);
    }

    /// <summary>
    /// A leading 32-bit field is read and discarded before the stream data.
    /// </summary>
    private void ProcessCreateDibPatternBrush()
    {
        reader.ReadInt32();
        ShapeFillRecord brush = new ShapeFillRecord();
        brush.ReadStreamData(reader);
        AddOperation(brush);
    }

    private void ProcessSetPolyFillMode()
    {
        GetState().SetDirection((FillRule2)reader.ReadUInt16());
    }

    private void ProcessSetRop2()
    {
        GetState().SetStyle((BackgroundMode)reader.ReadUInt16());
    }

    private void ProcessSetTextCharExtra()
    {
        int extra = reader.ReadInt16();
        GetState().SetOffset(extra);
    }

    /// <summary>
    /// The record holds a byte count, the text, padding, then the position.
    /// </summary>
    private void ProcessTextOut()
    {
        int length = reader.ReadUInt16();
        string text = ReadText(length);
        // Records are laid out in 16-bit words, so an odd position after the text means one
        // padding byte comes before the point. Example: five text bytes read from an even position
        // leave the stream at an odd position, and one byte is skipped.
        if (UtilityHelpers.IsOdd(reader.BaseStream.Position))
        {
            reader.BaseStream.Position += 1L;
        }
        PointF point = reader.ReadPointF();
        Renderer.DrawText(point, text);
    }

    /// <summary>
    /// The clipping rectangle is present only when options is nonzero.
    /// </summary>
    private void ProcessExtTextOut()
    {
        PointF point = reader.ReadPointF();
        int length = reader.ReadUInt16();
        int options = reader.ReadInt16();
        RectangleF rectangle = RectangleF.Empty;
        if (options != 0)
        {
            rectangle = reader.ReadRectangleLtrb();
        }
        // When there is text, it is drawn at the point and the rectangle is not used.
        if (length != 0)
        {
            string text = ReadText(length);
            Renderer.DrawText(point, text);
            return;
        }
        // Only when there is no text and bit value 2 of the options is set is the rectangle
        // filled.
        if ((options & 2) != 0)
        {
            Renderer.FillOpaqueRectangle(rectangle);
        }
    }

    /// <summary>
    /// Decodes bytes with the current font from the state. A font with character set 2, or a face
    /// name TextNormalizer flags, maps each byte one at a time through ToPrivateUse instead of
    /// using the font's encoding.
    /// </summary>
    private string ReadText(int length)
    {
        byte[] bytes = reader.ReadBytes(length);
        var font = GetState().GetPalette();
        if (font.GetCharSet() == 2 || TextNormalizer.HasMarkers(font.GetFaceName()))
        {
            StringBuilder builder = new StringBuilder();
            foreach (byte value in bytes)
            {
                // The mask keeps the byte value unchanged, giving a char from 0 to 255.
                char character = (char)(value & 255);
                builder.Append(TextNormalizer.ToPrivateUse(character));
            }
            return builder.ToString();
        }
        return font.GetEncoding().GetString(bytes);
    }

    private void ProcessSetPixel()
    {
        // The color comes before the point in this record.
        ColorValue9 color = reader.ReadColorTriple();
        PointF point = reader.ReadPointF();
        Renderer.DrawGlyph(point, color);
    }

    private void ProcessPolyline()
    {
        Renderer.DrawPolyline(reader.ReadPointArray());
    }

    private void ProcessPolygon()
    {
        Renderer.FillPolygon(reader.ReadPointArray());
    }

    private void ProcessPolyPolygon()
    {
        Renderer.DrawPath(reader.ReadPointArrays());
    }

    /// <summary>
    /// Arc, Pie and Chord records store the end point first, then the start point, then the
    /// rectangle. Arc passes them to DrawArc in the order read, end then start.
    /// </summary>
    private void ProcessArc()
    {
        PointF endPoint = reader.ReadPointF();
        PointF startPoint = reader.ReadPointF();
        RectangleF rectangle = reader.ReadRectangleReversed();
        Renderer.DrawArc(rectangle, endPoint, startPoint);
    }

    private void ProcessEllipse()
    {
        Renderer.FillRectangle(reader.ReadRectangleReversed());
    }

    /// <summary>
    /// Swaps the points back to start-then-end order for FillArc.
    /// </summary>
    private void ProcessPie()
    {
        PointF endPoint = reader.ReadPointF();
        PointF startPoint = reader.ReadPointF();
        RectangleF rectangle = reader.ReadRectangleReversed();
        Renderer.FillArc(rectangle, startPoint, endPoint);
    }

    private void ProcessChord()
    {
        PointF endPoint = reader.ReadPointF();
        PointF startPoint = reader.ReadPointF();
        // Like Pie, this passes start before end, but to DrawArcTo.
        RectangleF rectangle = reader.ReadRectangleReversed();
        Renderer.DrawArcTo(rectangle, startPoint, endPoint);
    }

    /// <summary>
    /// The corner size comes before the rectangle.
    /// </summary>
    private void ProcessRoundRect()
    {
        SizeF corner = reader.ReadSizeF();
        RectangleF rectangle = reader.ReadRectangleReversed();
        Renderer.DrawTiledRectangle(rectangle, corner);
    }

    /// <summary>
    /// Three 16-bit fields are skipped. The bitmap length is the data size minus the fixed fields
    /// that come before the bitmap.
    /// </summary>
    private void ProcessStretchDib(int recordDataSize)
    {
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        ReadBitmapRecord(recordDataSize - 22);
    }

    /// <summary>
    /// Skips two 16-bit fields, for a fixed part of 20 bytes instead of 22.
    /// </summary>
    private void ProcessDibStretchBlt(int recordDataSize)
    {
        reader.ReadUInt16();
        reader.ReadUInt16();
        ReadBitmapRecord(recordDataSize - 20);
    }

    private void ReadBitmapRecord(int bitmapSize)
    {
        // Source is read before destination.
        RectangleF source = reader.ReadRectangle();
        RectangleF destination = reader.ReadRectangle();
        RenderBitmap(bitmapSize, source, destination);
    }

    private void RenderBitmap(int bitmapSize, RectangleF source, RectangleF destination)
    {
        // A bitmap size of zero or below draws nothing and reads no bitmap bytes.
        if (bitmapSize > 0)
        {
            byte[] bitmap = ImageUtilities.WrapBitmapPayload(reader, bitmapSize);
            Renderer.DrawBitmap(source, destination, bitmap);
        }
    }

    /// <summary>
    /// HasBitmap decides which of two layouts the record uses from its size alone.
    /// </summary>
    private void ProcessDibBitBlt(int recordDataSize)
    {
        if (HasBitmap(recordDataSize, RecordFunction.DibBitBlt))
        {
            // With a bitmap, a 32-bit field is skipped, y is read before x, and the source takes
            // the destination's width and height. Sixteen fixed bytes are subtracted to get the
            // bitmap length.
            reader.ReadInt32();
            float sourceY = reader.ReadUInt16();
            float sourceX = reader.ReadUInt16();
            RectangleF destination = reader.ReadRectangle();
            RectangleF source = new RectangleF(sourceX, sourceY, destination.Width, destination.Height);
            RenderBitmap(recordDataSize - 16, source, destination);
            return;
        }
        // Without a bitmap, the raster operation is read and the rectangle is drawn only when it
        // equals PatCopy.
        BitBltRopCode rasterOperation = (BitBltRopCode)reader.ReadInt32();
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        RectangleF rectangle = reader.ReadRectangle();
        if (rasterOperation == BitBltRopCode.PatCopy)
        {
            Renderer.DrawRectangle(rectangle);
        }
    }

    /// <summary>
    /// Reads two fields and ignores them. The rest of the escape data is passed over by
    /// RenderContent.
    /// </summary>
    private void ProcessEscape()
    {
        reader.ReadInt16();
        reader.ReadUInt16();
    }

    private void ProcessPatBlt()
    {
        // The 32-bit field before the rectangle is read and discarded, and the rectangle is drawn
        // whatever its value.
        reader.ReadInt32();
        RectangleF rectangle = reader.ReadRectangle();
        Renderer.DrawRectangle(rectangle);
    }

    /// <summary>
    /// An index that does not hold a RegionMap sets the clip to GetBounds(). A region sets the clip
    /// to the union of its rectangles, starting from the first. A region with no rectangles leaves
    /// the current clip unchanged.
    /// </summary>
    private void ProcessSelectClipRegion()
    {
        int regionIndex = reader.ReadUInt16();
        RegionMap region = GetOperations()[regionIndex] as RegionMap;
        if (region == null)
        {
            GetState().SetClipRegion(new Region(GetBounds()));
            return;
        }
        List<RectangleF> rectangles = region.GetRegions();
        if (rectangles.Count > 0)
        {
            GetState().SetClipRegion(new Region(rectangles[0]));
            for (int i = 1; i < rectangles.Count; i++)
            {
                GetState().GetClipRegion().Union(rectangles[i]);
            }
        }
    }

    /// <summary>
    /// Lets subclasses that override ExecuteRecord read record fields from the same stream
    /// position.
    /// </summary>
    protected GeometryReader2 Reader()
    {
        return reader;
    }

    /// <summary>
    /// Converts the data length back to a total word count, header included. A record counts as
    /// bitmap-free only when that count equals the function value's high byte plus 3. Example: a
    /// high byte of n means a record of exactly n + 3 words has no bitmap, and any other size is
    /// treated as carrying one.
    /// </summary>
    private static bool HasBitmap(int recordDataSize, RecordFunction recordFunction)
    {
        int recordWords = (recordDataSize + 6) / 2;
        return recordWords != ((int)recordFunction >> 8) + 3;
    }
}
