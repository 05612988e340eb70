/*
 * Plays back an EMF record stream. RenderContent walks it from the surface's position, reads each
 * 8-byte type and size header, and ReadRecord dispatches by type to readers that parse fields
 * through a shared FontBinaryReader. Geometry, text and bitmaps go to the Listener, mode, clip and
 * transform records update GetState(), and object-creation records are queued with AddOperation.
 * _stream and _recordEnd let readers bound their reads to the current record, and after every
 * record the stream is moved to its declared end. A small factory also builds record scopes from a
 * registered delegate.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

internal static class RecordScopeFactory
{
    /// <summary>
    /// Fetches the factory delegate registered in TypeRegistry7 under the short type argument and
    /// calls it with the document, session and record bytes; the returned scope is whatever that
    /// delegate produces.
    /// </summary>
    public static IDisposable CreateRecordScope(DomDocument document, DocumentSession2 session, byte[] recordData)
    {
        Func<DomDocument, DocumentSession2, byte[], IDisposable> create = TypeRegistry7<Func<DomDocument, DocumentSession2, byte[], IDisposable>>.Get<short>();
        return create(document, session, recordData);
    }
}

/// <summary>
/// The Read* methods rely on the fields that RenderContent sets, so none of them can run before
/// RenderContent has assigned _reader and _stream.
/// </summary>
internal sealed class MetafilePlayer : ContentRenderer2
{
    /// <summary>
    /// Counts SaveDC records not yet matched by RestoreDC.
    /// </summary>
    private int _saveCount;
    private FontBinaryReader _reader;
    private Stream _stream;
    /// <summary>
    /// Absolute stream offset where the current record stops, clamped to the stream length;
    /// FitsInRecord and ReadPolyTextOutRecord compare against it.
    /// </summary>
    private long _recordEnd;

    protected override void RenderContent()
    {
        // Parsing starts at the surface's stored position rather than at zero, so bytes before it
        // are never read as records.
        Stream stream = this.GetSurface().GetStream();
        stream.Position = this.GetSurface().GetPosition();
        this._reader = new FontBinaryReader(stream);
        this._stream = stream;

        while (stream.Position < stream.Length)
        {
            // Fewer than 8 bytes cannot hold a type and size header, so playback stops instead of
            // reading past the end.
            if (stream.Position + 8 > stream.Length)
            {
                break;
            }

            int pos = (int)stream.Position;
            EmfRecordType type = (EmfRecordType)this._reader.ReadInt32();
            int size = this._reader.ReadInt32();

            // A size below 8 is smaller than the header; a size of 0 would make end equal pos and
            // the loop would never advance.
            if (size < 8)
            {
                break;
            }

            // end is computed as a long so pos plus a large size cannot overflow; e.g. pos 100
            // with size 36 gives end 136.
            long end = (long)pos + size;
            // A record that claims to run past the stream is bounded at Stream.Length for the
            // readers' checks, while the seek below still uses the unclamped end.
            this._recordEnd = Math.Min(end, stream.Length);

            // ReadRecord returns false only for None and Eof, which end playback.
            if (!this.ReadRecord(type))
            {
                break;
            }

            // Whatever a handler consumed, the stream is moved to the record's declared end, so
            // skipped records, unread trailing fields or over-reads leave the next header aligned.
            // E.g. with end 136, a handler that stopped at 128 is moved on 8 bytes. An end past
            // the stream ends the loop.
            if (stream.Position != end)
            {
                stream.Position = end;
            }
        }
    }

    /// <summary>
    /// Maps each record type to its reader; some types read a single value inline and pass it to a
    /// base-class method. Types with a bare break, and any type not listed, consume nothing here
    /// and are stepped over by the seek in RenderContent.
    /// </summary>
    private bool ReadRecord(EmfRecordType type)
    {
        switch (type)
        {
            case EmfRecordType.BitBlt:
                this.ReadBitBltRecord();
                break;
            case EmfRecordType.StretchBlt:
                this.ReadStretchBltRecord();
                break;
            case EmfRecordType.StretchDIBits:
                this.ReadStretchDibitsRecord();
                break;
            case EmfRecordType.ExcludeClipRect:
                this.FillRectangle(this._reader.ReadRectangleF());
                break;
            case EmfRecordType.ExtSelectClipRgn:
                this.ReadExtSelectClipRegionRecord();
                break;
            case EmfRecordType.IntersectClipRect:
                this.StrokeRectangle(this._reader.ReadRectangleF());
                break;
            case EmfRecordType.OffsetClipRgn:
                this.TranslateRegion(this._reader.ReadSizeF());
                break;
            case EmfRecordType.SelectClipPath:
                this.ReadSelectClipPathRecord();
                break;
            case EmfRecordType.SetMetaRgn:
                this.ReadSetMetaRegionRecord();
                break;
            case EmfRecordType.None:
                return false;
            case EmfRecordType.Eof:
                return false;
            case EmfRecordType.Arc:
                // The flags tell the shared readers whether coordinates are 16-bit (Compact) and
                // whether the record moves the current location (UpdatesPosition).
                this.ReadArcRecord(PointRecordFlags.None);
                break;
            case EmfRecordType.ArcTo:
                this.ReadArcRecord(PointRecordFlags.UpdatesPosition);
                break;
            case EmfRecordType.Chord:
                this.ReadChordRecord();
                break;
            case EmfRecordType.Ellipse:
                this.ReadEllipseRecord();
                break;
            case EmfRecordType.ExtTextOutA:
                this.ReadExtTextOutARecord();
                break;
            case EmfRecordType.ExtTextOutW:
                this.ReadExtTextOutRecord();
                break;
            case EmfRecordType.FillPath:
                this.ReadFillPathRecord();
                break;
            case EmfRecordType.FillRgn:
                this.ReadFillRegionRecord();
                break;
            case EmfRecordType.FrameRgn:
                this.ReadFrameRegionRecord();
                break;
            case EmfRecordType.LineTo:
                this.LineToPoint(this._reader.ReadPointF());
                break;
            case EmfRecordType.PaintRgn:
                this.ReadPaintRegionRecord();
                break;
            case EmfRecordType.Pie:
                this.ReadPieRecord();
                break;
            case EmfRecordType.PolyBezier:
                this.ReadPolyBezierRecord(PointRecordFlags.None);
                break;
            case EmfRecordType.PolyBezier16:
                this.ReadPolyBezierRecord(PointRecordFlags.Compact);
                break;
            case EmfRecordType.PolyBezierTo:
                this.ReadPolyBezierRecord(PointRecordFlags.UpdatesPosition);
                break;
            case EmfRecordType.PolyBezierTo16:
                this.ReadPolyBezierRecord(PointRecordFlags.Compact | PointRecordFlags.UpdatesPosition);
                break;
            case EmfRecordType.PolyDraw:
                this.ReadPolyDrawRecord(PointRecordFlags.None);
                break;
            case EmfRecordType.PolyDraw16:
                this.ReadPolyDrawRecord(PointRecordFlags.Compact);
                break;
            case EmfRecordType.Polygon:
                this.ReadPolygonRecord(PointRecordFlags.None);
                break;
            case EmfRecordType.Polygon16:
                this.ReadPolygonRecord(PointRecordFlags.Compact);
                break;
            case EmfRecordType.Polyline:
                this.ReadPolyLineRecord(PointRecordFlags.None);
                break;
            case EmfRecordType.Polyline16:
                this.ReadPolyLineRecord(PointRecordFlags.Compact);
                break;
            case EmfRecordType.PolylineTo:
                this.ReadPolyLineRecord(PointRecordFlags.UpdatesPosition);
                break;
            case EmfRecordType.PolylineTo16:
                this.ReadPolyLineRecord(PointRecordFlags.Compact | PointRecordFlags.UpdatesPosition);
                break;
            case EmfRecordType.PolyPolygon:
                this.ReadPolyPolygonRecord(PointRecordFlags.None);
                break;
            case EmfRecordType.PolyPolygon16:
                this.ReadPolyPolygonRecord(PointRecordFlags.Compact);
                break;
            case EmfRecordType.PolyPolyline:
                this.ReadPolyPolyLineRecord(PointRecordFlags.None);
                break;
            case EmfRecordType.PolyPolyline16:
                this.ReadPolyPolyLineRecord(PointRecordFlags.Compact);
                break;
            case EmfRecordType.PolyTextOutW:
                this.ReadPolyTextOutWRecord();
                break;
            case EmfRecordType.PolyTextOutA:
                this.ReadPolyTextOutRecord();
                break;
            case EmfRecordType.Rectangle:
                this.AppendRectangle(this._reader.ReadRectangleF());
                break;
            case EmfRecordType.RoundRect:
                this.ReadRoundRectRecord();
                break;
            case EmfRecordType.SetPixelV:
                this.ReadSetPixelRecord();
                break;
            case EmfRecordType.StrokeAndFillPath:
                this.ReadStrokeAndFillPathRecord();
                break;
            case EmfRecordType.StrokePath:
                this.ReadStrokePathRecord();
                break;
            case EmfRecordType.CreateBrushIndirect:
                this.ReadCreateBrushIndirectRecord();
                break;
            case EmfRecordType.CreateDibPatternBrushPt:
                this.ReadCreateDibPatternBrushRecord();
                break;
            case EmfRecordType.CreateMonoBrush:
                this.ReadCreateMonoBrushRecord();
                break;
            case EmfRecordType.CreatePalette:
                this.ReadCreatePaletteRecord();
                break;
            case EmfRecordType.ExtCreatePen:
                this.ReadExtCreatePenRecord();
                break;
            case EmfRecordType.ExtCreateFontIndirectW:
                this.ReadCreateFontIndirectRecord();
                break;
            case EmfRecordType.CreatePen:
                this.ReadCreatePenRecord();
                break;
            case EmfRecordType.DeleteObject:
                // DeleteObject and SelectObject carry one 32-bit value, read inline and handed
                // straight to the base class.
                this.AddIntegerOperation(this._reader.ReadInt32());
                break;
            case EmfRecordType.SelectObject:
                this.SetLineWidth(this._reader.ReadInt32());
                break;
            case EmfRecordType.BeginPath:
                this.ReadBeginPathRecord();
                break;
            case EmfRecordType.CloseFigure:
                this.ReadCloseFigureRecord();
                break;
            case EmfRecordType.EndPath:
                this.ReadEndPathRecord();
                break;
            case EmfRecordType.InvertRgn:
                this.ReadInvertRegionRecord();
                break;
            case EmfRecordType.MoveToEx:
                this.MoveToPoint(this._reader.ReadPointF());
                break;
            // The count falls before RestoreState and rises after SaveState, so it mirrors the
            // number of states saved.
            case EmfRecordType.RestoreDC:
                this._saveCount--;
                this.RestoreState();
                break;
            case EmfRecordType.SaveDC:
                this.SaveState();
                this._saveCount++;
                break;
            case EmfRecordType.ScaleViewportExtEx:
                // Viewport scaling works on GetBounds() and window scaling on
                // GetState().GetBounds(); both derive the new size with ReadExtentScale.
                this.Resize(this.ReadExtentScale(this.GetBounds().Size));
                break;
            case EmfRecordType.ScaleWindowExtEx:
                this.ScaleBy(this.ReadExtentScale(this.GetState().GetBounds().Size));
                break;
            case EmfRecordType.SetBkColor:
                this.SetStrokeColor(this._reader.ReadColor());
                break;
            case EmfRecordType.SetBkMode:
                this.SetMatrix((DrawMode)this._reader.ReadInt32());
                break;
            case EmfRecordType.SetIcmMode:
                this.ReadSetICMModeRecord();
                break;
            case EmfRecordType.SetMapMode:
                this.SetFont((MapMode)this._reader.ReadInt32());
                break;
            case EmfRecordType.SetPolyFillMode:
                this.ReadSetPolyFillModeRecord();
                break;
            case EmfRecordType.SetRop2:
                this.ReadSetRop2Record();
                break;
            case EmfRecordType.SetStretchBltMode:
                this.ReadSetStretchBltModeRecord();
                break;
            case EmfRecordType.SetTextAlign:
                this.SetRenderMode((FontWeight)this._reader.ReadInt32());
                break;
            case EmfRecordType.SetTextColor:
                this.SetFillColor(this._reader.ReadColor());
                break;
            case EmfRecordType.SetViewportExtEx:
                this.ApplySize(this._reader.ReadSizeF());
                break;
            case EmfRecordType.SetViewportOrgEx:
                this.Offset(this._reader.ReadPointF());
                break;
            case EmfRecordType.SetWindowExtEx:
                this.ScaleBy(this._reader.ReadSizeF());
                break;
            case EmfRecordType.SetWindowOrgEx:
                this.MoveTo(this._reader.ReadPointF());
                break;
            case EmfRecordType.ModifyWorldTransform:
                this.ReadModifyWorldTransformRecord();
                break;
            case EmfRecordType.SetWorldTransform:
                this.ReadSetWorldTransformRecord();
                break;
            // These types are recognised but ignored; falling through to return true lets playback
            // continue.
            case EmfRecordType.CreateColorSpace:
                break;
            case EmfRecordType.SetColorSpace:
                break;
            case EmfRecordType.DeleteColorSpace:
                break;
            case EmfRecordType.GlsRecord:
                break;
            case EmfRecordType.GlsBoundedRecord:
                break;
            case EmfRecordType.PixelFormat:
                break;
            case EmfRecordType.DrawEscape:
                break;
            case EmfRecordType.ExtEscape:
                break;
            case EmfRecordType.Reserved107:
                break;
            case EmfRecordType.SmallTextOut:
                break;
            case EmfRecordType.ForceUfiMapping:
                break;
            case EmfRecordType.NamedEscape:
                break;
            case EmfRecordType.ColorCorrectPalette:
                break;
            case EmfRecordType.SetIcmProfileA:
                break;
            case EmfRecordType.SetIcmProfileW:
                break;
            case EmfRecordType.AlphaBlend:
                break;
            case EmfRecordType.SetLayout:
                break;
            case EmfRecordType.TransparentBlt:
                break;
            case EmfRecordType.Reserved117:
                break;
            case EmfRecordType.GradientFill:
                break;
            case EmfRecordType.SetLinkedUfis:
                break;
            case EmfRecordType.SetTextJustification:
                break;
            case EmfRecordType.ColorMatchToTargetW:
                break;
            case EmfRecordType.CreateColorSpaceW:
                break;
        }

        return true;
    }

    private void ReadStretchDibitsRecord()
    {
        // Fields come in fixed order: the unnamed reads drop the bounds, the header and bits
        // offsets and two further 32-bit values, and the destination size is read last. The bitmap
        // is taken from the current position using only the header and bits sizes.
        this._reader.ReadRectangleF();
        int destX = this._reader.ReadInt32();
        int destY = this._reader.ReadInt32();
        int srcX = this._reader.ReadInt32();
        int srcY = this._reader.ReadInt32();
        int srcWidth = this._reader.ReadInt32();
        int srcHeight = this._reader.ReadInt32();
        this._reader.ReadInt32();
        int bmiSize = this._reader.ReadInt32();
        this._reader.ReadInt32();
        int bitsSize = this._reader.ReadInt32();
        this._reader.ReadInt32();
        this._reader.ReadInt32();
        int destWidth = this._reader.ReadInt32();
        int destHeight = this._reader.ReadInt32();
        RectangleF destRect = new RectangleF(destX, destY, destWidth, destHeight);

        // With no bitmap bits the destination rectangle is filled instead of drawing an image.
        if (bitsSize == 0)
        {
            this.Listener.ProcessFillRectRecord(destRect);
            return;
        }

        byte[] bitmap = ImageUtilities.WrapBitmapPayload(this._reader, bmiSize, bitsSize);
        RectangleF srcRect = new RectangleF(srcX, srcY, srcWidth, srcHeight);
        this.Listener.ProcessStretchDibitsRecord(srcRect, destRect, bitmap);
    }

    private void ReadStretchBltRecord()
    {
        // Reads destination, raster operation, source origin, source transform and background
        // colour; the unnamed ints around the header and bits sizes are dropped.
        this._reader.ReadRectangleF();
        int destX = this._reader.ReadInt32();
        int destY = this._reader.ReadInt32();
        int destWidth = this._reader.ReadInt32();
        int destHeight = this._reader.ReadInt32();
        BitBltRopCode rasterOperation = (BitBltRopCode)this._reader.ReadInt32();
        int srcX = this._reader.ReadInt32();
        int srcY = this._reader.ReadInt32();
        TransformMatrix4 transform = this._reader.ReadTransform();
        ColorValue9 backgroundColor = this._reader.ReadColor();
        this._reader.ReadInt32();
        this._reader.ReadInt32();
        int bmiSize = this._reader.ReadInt32();
        this._reader.ReadInt32();
        int bitsSize = this._reader.ReadInt32();
        RectangleF destRect = new RectangleF(destX, destY, destWidth, destHeight);

        // Without bits the record is a pattern or fill operation: PatInvert only sets Ready,
        // SrcCopy and PatCopy fill the destination, and any other operation draws nothing. The
        // source size is not read here; the record-end seek covers the rest.
        if (bitsSize == 0)
        {
            switch (rasterOperation)
            {
                case BitBltRopCode.PatInvert:
                    this.Ready = true;
                    return;
                case BitBltRopCode.SrcCopy:
                case BitBltRopCode.PatCopy:
                    this.Listener.ProcessFillRectRecord(destRect);
                    return;
                default:
                    return;
            }
        }

        // The source size follows the bits size and is read only when a bitmap is present.
        int srcWidth = this._reader.ReadInt32();
        int srcHeight = this._reader.ReadInt32();
        byte[] bitmap = ImageUtilities.WrapBitmapPayload(this._reader, bmiSize, bitsSize);
        RectangleF srcRect = new RectangleF(srcX, srcY, srcWidth, srcHeight);
        this.Listener.ProcessStretchBltRecord(srcRect, destRect, transform, backgroundColor, rasterOperation, bitmap);
    }

    private void ReadBitBltRecord()
    {
        // BitBlt records are parsed with the StretchBlt layout.
        this.ReadStretchBltRecord();
    }

    private void ReadSetStretchBltModeRecord()
    {
        this.GetState().SetLayoutKind((StretchMode)this._reader.ReadInt32());
    }

    private void ReadModifyWorldTransformRecord()
    {
        TransformMatrix4 transform = this._reader.ReadTransform();
        WorldTransformMode mode = (WorldTransformMode)this._reader.ReadInt32();
        // The transform is combined according to the mode read after it, and the listener, which
        // gets no arguments, is notified only once the state has changed.
        this.GetState().ApplyTransform(transform, mode);
        this.Listener.ProcessTransformRecord();
    }

    private void ReadSetWorldTransformRecord()
    {
        TransformMatrix4 transform = this._reader.ReadTransform();
        this.GetState().SetTransform(transform);
        this.Listener.ProcessTransformRecord();
    }

    private void ReadBeginPathRecord()
    {
        this.Listener.ProcessBeginPathRecord();
    }

    private void ReadEndPathRecord()
    {
        this.Listener.ProcessEndPathRecord();
    }

    private void ReadCloseFigureRecord()
    {
        this.Listener.ProcessCloseFigureRecord();
    }

    private void ReadFillPathRecord()
    {
        this.Listener.ProcessFillPathRecord();
    }

    private void ReadStrokePathRecord()
    {
        this.Listener.ProcessStrokePathRecord();
    }

    private void ReadStrokeAndFillPathRecord()
    {
        this.Listener.ProcessStrokeAndFillPathRecord();
    }

    private void ReadSetICMModeRecord()
    {
        this.GetState().SetUnit((IcmMode)this._reader.ReadInt32());
    }

    private void ReadFillRegionRecord()
    {
        // Drops the bounds and region-data size, reads the brush index, then the region; the
        // region is filled with the state entry at that index and gets no outline.
        this._reader.ReadRectangleF();
        this._reader.ReadInt32();
        int brushIndex = this._reader.ReadInt32();
        RegionMap region = this.ReadRegion();
        this.Listener.ProcessRegionRecord(region, null, this.GetState().GetLayoutAt(brushIndex));
    }

    private void ReadFrameRegionRecord()
    {
        this._reader.ReadRectangleF();
        this._reader.ReadInt32();
        int brushIndex = this._reader.ReadInt32();
        // The brush index and this first dimension build the outline pen; the second dimension is
        // read and dropped. No fill is passed.
        int width = this._reader.ReadInt32();
        this._reader.ReadInt32();
        StrokeStyle5 pen = new StrokeStyle5(this.GetState().GetLayoutAt(brushIndex), width);
        RegionMap region = this.ReadRegion();
        this.Listener.ProcessRegionRecord(region, pen, null);
    }

    private void ReadInvertRegionRecord()
    {
        this._reader.ReadRectangleF();
        this._reader.ReadInt32();
        RegionMap region = this.ReadRegion();
        // Inversion is drawn as a black outline with no fill.
        this.Listener.ProcessRegionRecord(region, new StrokeStyle5(ColorValue9.Black), null);
    }

    private void ReadPaintRegionRecord()
    {
        this._reader.ReadRectangleF();
        this._reader.ReadInt32();
        RegionMap region = this.ReadRegion();
        // Fills with the state's current GetLayout() entry, since this record carries no brush
        // index.
        this.Listener.ProcessRegionRecord(region, null, this.GetState().GetLayout());
    }

    private RegionMap ReadRegion()
    {
        // The region's bounds are read into a new RegionMap from the current stream position.
        RegionMap region = new RegionMap();
        region.ReadBounds(this._reader);
        return region;
    }

    private void ReadExtSelectClipRegionRecord()
    {
        // The listener saves before the clip changes. For any mode other than Replace a region is
        // read and combined into the current clip: Intersect, Complement, Union and Xor are
        // applied, other modes leave the clip as it was. For Replace, a zero first value clears
        // the clip and any other value installs the region from the record.
        this.Listener.ProcessSaveRecord();
        int needEmfRestore = this._reader.ReadInt32();
        RegionCombineMode clipCombineMode = (RegionCombineMode)this._reader.ReadInt32();

        if (clipCombineMode != RegionCombineMode.Replace)
        {
            // The combining region is disposed after use; the Replace branch hands its region to
            // the state instead, so that one is not disposed here.
            using (Region region = RegionReader.ReadRegion(this._reader))
            {
                switch (clipCombineMode)
                {
                    case RegionCombineMode.Intersect:
                        this.GetState().GetClipRegion().Intersect(region);
                        break;
                    case RegionCombineMode.Complement:
                        this.GetState().GetClipRegion().Complement(region);
                        break;
                    case RegionCombineMode.Union:
                        this.GetState().GetClipRegion().Union(region);
                        break;
                    case RegionCombineMode.Xor:
                        this.GetState().GetClipRegion().Xor(region);
                        break;
                }
            }
        }
        else if (needEmfRestore == 0)
        {
            this.GetState().SetClipRegion(null);
        }
        else
        {
            this.GetState().SetClipRegion(RegionReader.ReadRegion(this._reader));
        }
    }

    private void ReadSelectClipPathRecord()
    {
        // Only the combine mode is read; applying the current path as clip is left to the
        // listener.
        RegionCombineMode combine = (RegionCombineMode)this._reader.ReadInt32();
        this.Listener.ProcessSelectClipPathRecord(combine);
    }

    private void ReadSetMetaRegionRecord()
    {
        // Resets the clip to none.
        this.GetState().SetClipRegion(null);
    }

    private void ReadSetPolyFillModeRecord()
    {
        this.GetState().SetDirection((FillRule2)this._reader.ReadInt32());
        // The listener receives the value read back from the state after it was stored.
        this.Listener.ProcessSetPolyFillModeRecord(this.GetState().GetDirection());
    }

    private void ReadSetRop2Record()
    {
        this.GetState().SetStyle((BackgroundMode)this._reader.ReadUInt32());
    }

    /// <summary>
    /// Reads x numerator and denominator, then y numerator and denominator, and rescales the given
    /// size by them.
    /// </summary>
    private SizeF ReadExtentScale(SizeF size)
    {
        int xNumerator = this._reader.ReadInt32();
        int xDenominator = this._reader.ReadInt32();
        int yNumerator = this._reader.ReadInt32();
        int yDenominator = this._reader.ReadInt32();

        // Zero numerators are rejected with an exception before any division.
        if (xNumerator == 0 || yNumerator == 0)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580866558));
        }

        // Each axis is multiplied by its denominator and divided by its numerator in floating
        // point; e.g. size 200 by 100 with x 2 over 1 and y 1 over 4 (numerator over denominator)
        // gives 100 by 400.
        return new SizeF(size.Width * xDenominator / xNumerator, size.Height * yDenominator / yNumerator);
    }

    private void ReadExtTextOutARecord()
    {
        // The A variant is parsed with the same layout as the W variant.
        this.ReadExtTextOutRecord();
    }

    private void ReadDrawStringRecord()
    {
        // Parses one text entry: reference point, character count, a dropped string offset, option
        // flags, a dropped clip rectangle and a dropped spacing offset, then the characters from
        // the current position. A zero count returns after only the point and count are consumed.
        PointF point = this._reader.ReadPointF();
        int drawStringFormatLength = this._reader.ReadInt32();
        if (drawStringFormatLength == 0)
        {
            return;
        }

        this._reader.ReadInt32();
        int flags = this._reader.ReadInt32();
        this._reader.ReadRectangleF();
        this._reader.ReadInt32();
        string str;

        // Each character takes 2 bytes, so the count must fit in the rest of the record; e.g. with
        // 20 bytes left, 10 characters pass and 11 return without reading. Negative counts also
        // return.
        if (!this.FitsInRecord(drawStringFormatLength, 2))
        {
            return;
        }

        // With bit 16 of the options set, the characters are 16-bit codes turned into text through
        // the font's symbol map; otherwise they are read as Unicode text.
        if ((flags & 16) != 0)
        {
            int[] indexes = this._reader.ReadInt16Array(drawStringFormatLength);
            str = this.BuildString(indexes);
        }
        else
        {
            str = this._reader.ReadUnicodeString(drawStringFormatLength);
        }

        this.Listener.ProcessDrawString(point, str);
    }

    private string BuildString(int[] indexes)
    {
        // Any missing link (measurer, font or symbol map) yields an empty string rather than raw
        // codes.
        if (this.GetState().GetMeasurer() == null || this.GetState().GetMeasurer().GetFont() == null || this.GetState().GetMeasurer().GetFont().GetSymbolMap() == null)
        {
            return string.Empty;
        }

        SymbolMap symbols = this.GetState().GetMeasurer().GetFont().GetSymbolMap();

        var builder = new StringBuilder(indexes.Length);
        // Appends, in order, the text of the symbol found for each code; the builder is sized to
        // the number of codes.
        foreach (int index in indexes)
        {
            builder.Append(symbols.FindByCode(index).GetText());
        }

        return builder.ToString();
    }

    private void ReadExtTextOutRecord()
    {
        // Drops the bounds, a 32-bit mode value and two scale floats before the shared text entry.
        this._reader.ReadRectangleF();
        this._reader.ReadInt32();
        this._reader.ReadSingle();
        this._reader.ReadSingle();
        this.ReadDrawStringRecord();
    }

    private void ReadPolyTextOutWRecord()
    {
        this.ReadPolyTextOutRecord();
    }

    private void ReadPolyTextOutRecord()
    {
        // Same prefix as ExtTextOut, then count text entries read one after another.
        this._reader.ReadRectangleF();
        this._reader.ReadInt32();
        this._reader.ReadSingle();
        this._reader.ReadSingle();
        int count = this._reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            // Stops at the record end, so a count larger than the record holds cannot read into
            // the next record.
            if (this._stream.Position >= this._recordEnd)
            {
                break;
            }

            this.ReadDrawStringRecord();
        }
    }

    private bool FitsInRecord(long count, int itemSize)
    {
        // Long arithmetic keeps count times itemSize from overflowing for any int count; free
        // space is measured from the current position to _recordEnd.
        return count >= 0 && count * itemSize <= this._recordEnd - this._stream.Position;
    }

    private void ReadRoundRectRecord()
    {
        RectangleF bounds = this._reader.ReadRectangleF();
        SizeF corner = this._reader.ReadSizeF();

        this.Listener.ProcessRoundRectRecord(bounds, corner);
    }

    private void ReadSetPixelRecord()
    {
        PointF point = this._reader.ReadPointF();
        ColorValue9 color = this._reader.ReadColor();
        this.Listener.ProcessSetPixelRecord(point, color);
    }

    private PointF[] InsertStartPoint(PointF[] points)
    {
        // Builds a new array one longer with the current location first; e.g. location (5,5) and
        // points (10,10),(20,0) give (5,5),(10,10),(20,0).
        var extPoints = new PointF[points.Length + 1];
        extPoints[0] = this.GetLocation();
        points.CopyTo(extPoints, 1);
        return extPoints;
    }

    private void ReadPolyLineRecord(PointRecordFlags flags)
    {
        // Compact records hold 16-bit coordinates. An empty array returns without notifying the
        // listener or moving the location.
        this._reader.ReadRectangleF();

        PointF[] points;
        if (IsCompact(flags))
        {
            points = this._reader.ReadShortPointFArray();
        }
        else
        {
            points = this._reader.ReadPointFArray();
        }
        if (points.Length < 1)
        {
            return;
        }
        // For the To variants the segment starts at the current location and the location ends at
        // the last point.
        if (UpdatesPosition(flags))
        {
            points = this.InsertStartPoint(points);
            this.Listener.ProcessLinesRecord(points);
            this.SetLocation(points[points.Length - 1]);
        }
        else
        {
            this.Listener.ProcessLinesRecord(points);
        }
    }

    private void ReadPolyBezierRecord(PointRecordFlags flags)
    {
        // Same flow as ReadPolyLineRecord but emits curves; for the To variants the prepended
        // location is the first curve's start point.
        this._reader.ReadRectangleF();

        PointF[] points;
        if (IsCompact(flags))
        {
            points = this._reader.ReadShortPointFArray();
        }
        else
        {
            points = this._reader.ReadPointFArray();
        }
        if (points.Length < 1)
        {
            return;
        }
        if (UpdatesPosition(flags))
        {
            points = this.InsertStartPoint(points);
            this.Listener.ProcessCurveToRecord(points);
            this.SetLocation(points[points.Length - 1]);
        }
        else
        {
            this.Listener.ProcessCurveToRecord(points);
        }
    }

    private void ReadPolyPolyLineRecord(PointRecordFlags flags)
    {
        this._reader.ReadRectangleF();

        // A set of polylines is read as a jagged array and passed on whole; the location is not
        // changed.
        PointF[][] polyPoints = IsCompact(flags) ? this._reader.ReadShortPointFJaggedArray() : this._reader.ReadPointFJaggedArray();

        this.Listener.ProcessPolyPolyLineRecord(polyPoints);
    }

    private void ReadPolygonRecord(PointRecordFlags flags)
    {
        // Polygon records never move the current location.
        this._reader.ReadRectangleF();

        PointF[] points = IsCompact(flags) ? this._reader.ReadShortPointFArray() : this._reader.ReadPointFArray();

        this.Listener.ProcessPolygonRecord(points);
    }

    private void ReadPolyPolygonRecord(PointRecordFlags flags)
    {
        this._reader.ReadRectangleF();

        if (IsCompact(flags))
        {
            this.Listener.ProcessPolyPolygonRecord(this._reader.ReadShortPointFJaggedArray());
            return;
        }

        this.Listener.ProcessPolyPolygonRecord(this._reader.ReadPointFJaggedArray());
    }

    private void ReadPolyDrawRecord(PointRecordFlags flags)
    {
        // Reads the bounds, a count, count points and count point types, then replays them as
        // moves, lines and curves, updating the current location as it goes.
        this._reader.ReadRectangleF();
        PointF[] points;
        PathPointType[] types;
        int count = this._reader.ReadInt32();

        // Rejects a negative count or one whose one-byte-per-point type array would not fit in the
        // rest of the record.
        if (!this.FitsInRecord(count, 1))
        {
            return;
        }

        if (IsCompact(flags))
        {
            points = this._reader.ReadShortPointFArray(count);
        }
        else
        {
            points = this._reader.ReadPointFArray(count);
        }

        // The point types follow all the points, one per point.
        types = this._reader.ReadEnumArray(count);

        int i = 0;

        // Each pass handles, in this order, an optional move, an optional line and an optional
        // curve. E.g. types MoveTo, LineTo, BezierTo, BezierTo, BezierTo: the move sets the
        // location to p0, the line goes to p1, and the curve runs from p1 through p2 and p3 to p4,
        // leaving i at 5.
        while (i < count)
        {
            int start = i;

            if ((types[i] & PathPointType.MoveTo) == PathPointType.MoveTo)
            {
                this.SetLocation(points[i]);

                i++;
            }

            if (i < count && (types[i] & PathPointType.LineTo) == PathPointType.LineTo)
            {
                this.Listener.ProcessLineToRecord(points[i]);
                this.SetLocation(points[i]);

                // A line point marked to close the figure ends the whole walk, so later points are
                // not processed.
                if ((types[i] & PathPointType.CloseFigure) == PathPointType.CloseFigure)
                {
                    break;
                }
                else
                {
                    i++;
                }
            }

            if (i < count && (types[i] & PathPointType.BezierTo) == PathPointType.BezierTo)
            {
                // A curve needs three points; with fewer left the walk stops.
                if (i + 2 >= count)
                {
                    break;
                }

                var bezPoints = new PointF[4];
                bezPoints[0] = this.GetLocation();
                bezPoints[1] = points[i];
                bezPoints[2] = points[i + 1];
                bezPoints[3] = points[i + 2];
                // i now indexes the curve's end point, which becomes the location and whose flags
                // decide whether the walk ends.
                i += 2;

                this.Listener.ProcessCurveToRecord(bezPoints);
                this.SetLocation(points[i]);

                if ((types[i] & PathPointType.CloseFigure) == PathPointType.CloseFigure)
                {
                    break;
                }

                i++;
            }

            // When no branch matched, the point is skipped so the loop always advances.
            if (i == start)
            {
                i++;
            }
        }
    }

    private void ReadArcRecord(PointRecordFlags flags)
    {
        RectangleF bounds = this._reader.ReadRectangleF();

        PointF start = this._reader.ReadPointF();
        PointF end = this._reader.ReadPointF();

        this.Listener.ProcessArcToRecord(bounds, start, end);

        // For ArcTo the current location moves to the end point after the arc is passed on; plain
        // Arc leaves it unchanged.
        if ((flags & PointRecordFlags.UpdatesPosition) == PointRecordFlags.UpdatesPosition)
        {
            this.SetLocation(end);
        }
    }

    private void ReadEllipseRecord()
    {
        RectangleF rect = this._reader.ReadRectangleF();
        // Width and height are made non-negative while X and Y stay; e.g. X 10 with width -4
        // becomes X 10 with width 4.
        RectangleF norm = new RectangleF(rect.X, rect.Y, Math.Abs(rect.Width), Math.Abs(rect.Height));
        this.Listener.ProcessEllipseRecord(norm);
    }

    private void ReadChordRecord()
    {
        RectangleF bounds = this._reader.ReadRectangleF();
        PointF start = this._reader.ReadPointF();
        PointF end = this._reader.ReadPointF();

        this.Listener.ProcessChordToRecord(bounds, start, end);
    }

    private void ReadPieRecord()
    {
        RectangleF bounds = this._reader.ReadRectangleF();
        PointF start = this._reader.ReadPointF();
        PointF end = this._reader.ReadPointF();

        this.Listener.ProcessPieToRecord(bounds, start, end);
    }

    private void ReadCreateBrushIndirectRecord()
    {
        // Object-creation records are parsed into their own record types and queued in order with
        // AddOperation.
        ShapeFillRecord record = new ShapeFillRecord();
        record.ReadHeader(this._reader);
        this.AddOperation(record);
    }

    private void ReadCreateDibPatternBrushRecord()
    {
        ShapeFillRecord record = new ShapeFillRecord();
        record.ReadExtendedHeader(this._reader);
        this.AddOperation(record);
    }

    private void ReadCreateMonoBrushRecord()
    {
        // Mono brushes use the DIB pattern brush layout.
        this.ReadCreateDibPatternBrushRecord();
    }

    private void ReadCreateFontIndirectRecord()
    {
        FontRecord2 record = new FontRecord2();
        record.ReadFromLegacy(this._reader);
        this.AddOperation(record);
    }

    private void ReadCreatePenRecord()
    {
        // CreatePen and ExtCreatePen fill the same PenDefinition type through different binary
        // readers.
        PenDefinition record = new PenDefinition();
        record.ReadV2Binary(this._reader);
        this.AddOperation(record);
    }

    private void ReadExtCreatePenRecord()
    {
        PenDefinition record = new PenDefinition();
        record.ReadV3Binary(this._reader);
        this.AddOperation(record);
    }

    private void ReadCreatePaletteRecord()
    {
        ValueRecordTable record = new ValueRecordTable();
        record.ReadTable(this._reader);
        this.AddOperation(record);
    }

    private static bool IsCompact(PointRecordFlags flags)
    {
        // True when the Compact bit is present, whatever other flags are set.
        return (flags & PointRecordFlags.Compact) == PointRecordFlags.Compact;
    }

    private static bool UpdatesPosition(PointRecordFlags flags)
    {
        return (flags & PointRecordFlags.UpdatesPosition) == PointRecordFlags.UpdatesPosition;
    }
}
