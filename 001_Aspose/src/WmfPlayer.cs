/*
 * Plays the records of a metafile held by an ImageReader onto a DrawingCommandBase canvas.
 * PlayInBounds appends each record's bytes to one growing MemoryStream and points the shared
 * BinaryInput at the start of those bytes. It then dispatches on the record type to a handler,
 * which reads its parameters in order. The handler either updates the reader's state (format,
 * viewport, object list, saved states) or issues a canvas call. Escape records can carry a payload
 * split across several records; ReadEscape gathers the chunks, and GetPayload returns the last
 * complete one. Handlers share one input position, so each must read its fields in record order.
 */
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;

internal sealed class WmfPlayer
{
    private readonly ImageReader reader;
    /// <summary>
    /// Grows by each record's bytes for the whole playback and is never trimmed, so earlier records
    /// stay behind the current one.
    /// </summary>
    private MemoryStream recordStream;
    private BinaryInput input;
    private readonly DrawingCommandBase canvas;
    /// <summary>
    /// Holds escape chunks between records until the final chunk arrives; null when no payload is
    /// being gathered.
    /// </summary>
    private MemoryStream commentBuffer;
    /// <summary>
    /// Last assembled escape payload; stays null until one completes and is replaced by any later
    /// one.
    /// </summary>
    private byte[] payload;
    internal WmfPlayer(ImageReader reader, DrawingCommandBase canvas)
    {
        this.reader = reader;
        this.canvas = canvas;
    }
    internal void Play()
    {
        PlayInBounds(PointF.Empty, SizeF.Empty);
    }
    internal void PlayInBounds(PointF location, SizeF size)
    {
        // When the canvas is clipped, the viewport origin and the window location both start at
        // the image's origin before any record runs.
        if (this.canvas.IsClipped())
        {
            this.reader.SetViewportOrigin(this.reader.GetInfo().GetOrigin());
            Format.SetLocation(this.reader.GetInfo().GetOrigin());
        }
        // A new stream and reader are made per playback, so a second call starts with an empty
        // stream, though commentBuffer and payload carry over.
        this.recordStream = new MemoryStream();
        this.input = new BinaryInput(this.recordStream);
        // Gives the canvas the target location and size first; Play passes empty values for both.
        this.canvas.Fill(location, size);
        for (int index = 0; index < Info.GetRecordCount(); index++)
        {
            PlayRecord(Info.GetRecord(index));
            // Seeking to the end keeps the next record appended after this one, even when a
            // handler left bytes unread.
            this.recordStream.Seek(0L, SeekOrigin.End);
        }
        this.recordStream.Close();
    }
    private void PlayRecord(WmfRecord record)
    {
        if (record.GetSize() > 0)
        {
            // Record bytes are written at the end, then the position steps back by their length so
            // the handler's first read lands on this record's first byte. Example: with 30 bytes
            // held and a 10-byte record, Length becomes 40 and Position 30.
            this.recordStream.Write(record.GetData(), 0, record.GetSize());
            this.recordStream.Position -= record.GetSize();
        }
        // Types with no case here are ignored; their bytes stay in the stream but nothing reads
        // them.
        switch (record.GetRecordType())
        {
            case RecordType2.SaveDC:
                SaveDC();
                break;
            case RecordType2.RestoreDC:
                RestoreDC();
                break;
            case RecordType2.SetMapMode:
                SetMapMode();
                break;
            case RecordType2.SetWindowOrg:
                SetWindowOrigin();
                break;
            case RecordType2.SetWindowExt:
                SetWindowExtent();
                break;
            case RecordType2.OffsetWindowOrg:
                OffsetWindowOrigin();
                break;
            case RecordType2.ScaleWindowExt:
                ScaleWindowExtent();
                break;
            case RecordType2.SetViewportOrg:
                SetViewportOrigin();
                break;
            case RecordType2.SetViewportExt:
                SetViewportExtent();
                break;
            case RecordType2.OffsetViewportOrg:
                OffsetViewportOrigin();
                break;
            case RecordType2.ScaleViewportExt:
                ScaleViewportExtent();
                break;
            case RecordType2.CreatePalette:
                CreatePalette();
                break;
            case RecordType2.CreateRegion:
                CreateRegion();
                break;
            case RecordType2.CreatePenIndirect:
                CreatePen();
                break;
            case RecordType2.CreateBrushIndirect:
                CreateBrush();
                break;
            case RecordType2.CreateFontIndirect:
                CreateFont();
                break;
            case RecordType2.CreatePatternBrush:
                CreatePatternBrush();
                break;
            case RecordType2.DibCreatePatternBrush:
                CreateDibPatternBrush();
                break;
            case RecordType2.SelectObject:
                SelectObject();
                break;
            case RecordType2.DeleteObject:
                DeleteObject();
                break;
            case RecordType2.SetBkColor:
                SetBackgroundColor();
                break;
            case RecordType2.SetBkMode:
                SetBackgroundMode();
                break;
            case RecordType2.SetPolyFillMode:
                SetPolyFillMode();
                break;
            case RecordType2.SetTextColor:
                SetTextColor();
                break;
            case RecordType2.SetTextAlign:
                SetTextAlign();
                break;
            case RecordType2.SetTextCharExtra:
                SetTextCharExtra();
                break;
            case RecordType2.TextOut:
                TextOut();
                break;
            case RecordType2.ExtTextOut:
                ExtTextOut();
                break;
            case RecordType2.SetPixel:
                SetPixel();
                break;
            case RecordType2.MoveTo:
                MoveTo();
                break;
            case RecordType2.LineTo:
                LineTo();
                break;
            case RecordType2.Rectangle:
                DrawRectangle();
                break;
            case RecordType2.Polyline:
                DrawPolyline();
                break;
            case RecordType2.Polygon:
                DrawPolygon();
                break;
            case RecordType2.PolyPolygon:
                DrawPolyPolygon();
                break;
            case RecordType2.Arc:
                DrawArc();
                break;
            case RecordType2.Ellipse:
                DrawEllipse();
                break;
            case RecordType2.Pie:
                DrawPie();
                break;
            case RecordType2.Chord:
                DrawChord();
                break;
            case RecordType2.RoundRect:
                DrawRoundRect();
                break;
            case RecordType2.StretchDib:
                StretchDib();
                break;
            case RecordType2.DibStretchBlt:
                DibStretchBlt();
                break;
            case RecordType2.DibBitBlt:
                DibBitBlt(record.GetSize());
                break;
            case RecordType2.Escape:
                ReadEscape();
                break;
            case RecordType2.SetRop2:
                SetRop2();
                break;
        }
    }

    private void SaveDC()
    {
        // Saved and restored state lives in the reader, not in this player.
        this.reader.SaveState();
    }

    private void RestoreDC() 
    {
        reader.RestoreState();
    }

    private void SetMapMode()
    {
        // Each window or viewport change is followed by UpdateBaseTransform so the next drawing
        // record uses the new mapping.
        Format.SetScaleMode((ObjectIndex)input.ReadInt16());
        Format.UpdateBaseTransform();
    }

    private void SetWindowOrigin()
    {
        Format.SetLocation(input.ReadPoint());
        Format.UpdateBaseTransform();
    }

    private void SetWindowExtent()
    {
        Format.SetSize(input.ReadSize());
        Format.UpdateBaseTransform();
    }

    private void OffsetWindowOrigin()
    {
        var bounds = Format.GetBounds();
        var origin = bounds.Location;
        PointF offset = input.ReadPoint();

        // Adds the offset to the current window location and leaves the size unchanged. Example:
        // location (10,20) with offset (5,-3) gives (15,17).
        Format.SetLocation(new PointF(origin.X + offset.X, origin.Y + offset.Y));
        Format.UpdateBaseTransform();
    }

    private void ScaleWindowExtent()
    {
        Format.SetSize(ScaleSize(Format.GetBounds().Size));
        Format.UpdateBaseTransform();
    }

    private void SetViewportOrigin() 
    {
        reader.SetViewportOrigin(input.ReadPoint());
        Format.UpdateBaseTransform();
    }
    private void SetViewportExtent() 
    {
        reader.SetViewportExtent(input.ReadSize());
        Format.UpdateBaseTransform();
    }
    private void OffsetViewportOrigin()
    {
        var viewport = Viewport;
        var origin = viewport.Location;
        PointF offset = input.ReadPoint();

        reader.SetViewportOrigin(new PointF(origin.X + offset.X, origin.Y + offset.Y));
        Format.UpdateBaseTransform();
    }

    /// <summary>
    /// Used by both window and viewport scaling. Reads four 16-bit values in the order y
    /// denominator, y numerator, x denominator, x numerator, and multiplies each side by its
    /// numerator over its denominator. Example: a size of 100 by 50 with values 2, 1, 4, 3 gives 75
    /// by 25.
    /// </summary>
    private SizeF ScaleSize(SizeF size) 
    {
        int yDenominator = input.ReadInt16();

        int yNumerator = input.ReadInt16();

        int xDenominator = input.ReadInt16();

        int xNumerator = input.ReadInt16();

        // A zero denominator stops playback with an InvalidData exception rather than producing
        // infinite sizes.
        if (yDenominator == 0 || xDenominator == 0)
        {
            throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, "Divide by Zero");
        }

        return new SizeF(size.Width * (float)xNumerator / (float)xDenominator, size.Height * (float)yNumerator / (float)yDenominator);
    }

    private void ScaleViewportExtent()
    {
        this.reader.SetViewportExtent(ScaleSize(Viewport.Size));
        Format.UpdateBaseTransform();
    }

    private void CreatePalette()
    {
        // Palette and region records still add an entry to the object list without reading any
        // record bytes, so the list grows once per create record, as with the other create
        // handlers.
        var brush = new BrushObject();
        AddObject(brush);
    }

    private void CreateRegion()
    {
        var brush = new BrushObject();
        AddObject(brush);
    }

    private void CreatePen()
    {
        var pen = new BrushObject();
        pen.Read(this.input);
        AddObject(pen);
    }
    private void CreateBrush()
    {
        var fill = new FillFormat4();
        fill.ReadLegacy(this.input);
        AddObject(fill);
    }

    private void CreateFont()
    {
        var font = new FontSource();
        font.Read(this.input);
        AddObject(font);
    }

    private void CreatePatternBrush()
    {
        var fill = new FillFormat4();
        fill.ReadImage(this.input);
        AddObject(fill);
    }

    private void CreateDibPatternBrush()
    {
        // The first 32-bit field is skipped, and the rest of the record is read into the fill as
        // image data.
        input.ReadUInt32();
        var fill = new FillFormat4();
        fill.ReadImageRemaining(this.input);
        AddObject(fill);
    }

    private void SelectObject()
    {
        uint index = input.ReadUInt16();
        Format.ApplyElementAt(index);
    }
    private void DeleteObject()
    {
        uint index = input.ReadUInt16();
        this.RemoveObject(index);
    }

    private void SetBackgroundColor()
    {
        Format.SetFillColor(input.ReadColor());
    }

    private void SetBackgroundMode()
    {
        Format.SetFillType((FillKind2)input.ReadUInt16());
    }

    private void SetPolyFillMode()
    {
        Format.SetLineDash((FillRule)input.ReadUInt16());
    }

    private void SetTextColor()
    {
        Format.SetLineColor(input.ReadColor());
    }

    private void SetTextAlign()
    {
        Format.SetAlignment((AlignmentFlags)input.ReadUInt16());
    }

    private void SetTextCharExtra()
    {
        // Read as a signed 16-bit value, so negative spacing passes through as a negative int.
        int extra = input.ReadInt16();
        Format.SetSequence(extra);
    }

    private void TextOut()
    {
        var length = (int)input.ReadUInt16();
        // A zero length returns at once without reading the position, so nothing is drawn.
        if (length == 0)
        {
            return;
        }

        var text = this.input.ReadText(length, Format.GetFontSource().GetCharset());

        // An odd length is followed by one padding byte before the position. Example: a length of
        // 5 reads the text, skips one byte, then reads the point.
        if ((length & 1) > 0)
        {
            input.ReadByte();
        }

        PointF location = input.ReadPoint();
        this.canvas.Fill(location, text);
    }

    private void ExtTextOut()
    {
        // Unlike TextOut, the position comes before the string length here.
        var location = input.ReadPoint();

        var length = (int)input.ReadUInt16();

        if (length == 0)
        {
            return;
        }

        // A non-zero option field means a rectangle follows. It is read only to move past it and
        // is not used for drawing.
        if (input.ReadInt16() != 0)
        {
            input.ReadRectangle();
        }

        var text = input.ReadText(length, Format.GetFontSource().GetCharset());

        this.canvas.Fill(location, text);
    }

    private void SetPixel()
    {
        // Color comes before the position in this record.
        var color = input.ReadColor();
        var location = input.ReadPoint();
        this.canvas.Fill(location, color);
    }

    private void MoveTo()
    {
        reader.MoveTo(input.ReadPoint());
    }

    private void LineTo()
    {
        var point = input.ReadPoint();
        // Draws to the point, then makes it the current position so a following LineTo continues
        // from there.
        this.canvas.Fill(point);
        reader.MoveTo(point);
    }
    private void DrawRectangle()
    {
        this.canvas.Fill(input.ReadRectangle());
    }

    private void DrawPolyline()
    {
        this.canvas.Fill(input.ReadPoints());
    }

    private void DrawPolygon()
    {
        this.canvas.Outline(input.ReadPoints());
    }

    private void DrawPolyPolygon()
    {
        this.canvas.Stroke(input.ReadPolyPoints());
    }

    private void DrawArc()
    {
        // Arc, pie and chord records store the end point first, then the start point, then the
        // bounds; each passes these three values to a different canvas method.
        var end = input.ReadPoint();
        var start = input.ReadPoint();
        var bounds = input.ReadRectangle();
        this.canvas.Fill(bounds, end, start);
    }

    private void DrawEllipse()
    {
        this.canvas.Outline(input.ReadRectangle());
    }
    private void DrawPie()
    {
        var end = input.ReadPoint();
        var start = input.ReadPoint();
        var bounds = input.ReadRectangle();
        this.canvas.Stroke(bounds, end, start);
    }

    private void DrawChord()
    {
        var end = input.ReadPoint();
        var start = input.ReadPoint();
        var bounds = input.ReadRectangle();
        this.canvas.Outline(bounds, end, start);
    }

    private void DrawRoundRect()
    {
        // The corner size is read before the bounding rectangle.
        var corner = input.ReadSize();
        var bounds = input.ReadRectangle();
        this.canvas.Fill(bounds, corner);
    }

    private void StretchDib()
    {
        // Skips three 16-bit fields, while DibStretchBlt skips two; both then read the same layout
        // through DrawDib.
        input.ReadUInt16();
        input.ReadUInt16();
        input.ReadUInt16();
        DrawDib();
    }

    private void DibStretchBlt()
    {
        input.ReadUInt16();
        input.ReadUInt16();
        DrawDib();
    }

    private void DrawDib()
    {
        var source = input.ReadExtentRectangle();
        var destination = input.ReadExtentRectangle();
        // The current record is always the last bytes in recordStream, so the bytes left to its
        // end are this record's image data. A record with none draws nothing.
        var remaining = (int)(input.BaseStream.Length - input.BaseStream.Position);

        if (remaining < 1)
        {
            return;
        }

        // The DIB bytes are converted to BMP form before being handed to the canvas along with
        // both rectangles.
        byte[] bitmap = ImageFormatHelper.ConvertDibToBmp(input.ReadBytes(remaining));
        this.canvas.Fill(source, destination, bitmap);
    }

    private void DibBitBlt(int size)
    {
        // HasBitmap chooses between two layouts of this record based on its size.
        if (HasBitmap(size, RecordType2.DibBitBlt))
        {
            input.ReadInt32();
            float sourceY = input.ReadUInt16();
            float sourceX = input.ReadUInt16();
            RectangleF destination = input.ReadExtentRectangle();
            // The source rectangle takes the destination's width and height, with its own x and y
            // from the record.
            RectangleF srcRect = new RectangleF(sourceX, sourceY, destination.Width, destination.Height);
            // The image byte count is the record size minus 16. Example: a size of 40 reads 24
            // bytes, and a size of 16 or less draws nothing.
            int bitmapSize = size - 16;
            if (bitmapSize > 0)
            {
                byte[] bitmap = ImageFormatHelper.ConvertDibToBmp(input.ReadBytes(bitmapSize));
                canvas.Fill(srcRect, destination, bitmap);
            }

            return;
        }

        // Without an image, only the PatCopy raster operation has an effect, stroking the
        // destination rectangle; other operations are read and dropped.
        ImageKind2 rasterOperation = (ImageKind2)input.ReadInt32();
        input.ReadUInt16();
        input.ReadUInt16();
        input.ReadUInt16();
        var dstRect = input.ReadExtentRectangle();
        if (rasterOperation == ImageKind2.PatCopy)
        {
            canvas.Stroke(dstRect);
        }
    }

    private bool ReadEscape()
    {
        bool result = false;

        // Only escape records whose leading fields match the constants checked below are used. Any
        // mismatch returns false after reading part of the record.
        if (input.ReadUInt16() != 0x0F)
        {
            return result;
        }

        if (input.ReadUInt16() < 0x22)
        {
            return result;
        }

        uint identifier = input.ReadUInt32();
        var bytes = new byte[0];
        uint commentType = input.ReadUInt32();
        if (identifier != 0x43464D57u || commentType != 1u)
        {
            return result;
        }

        input.ReadUInt32();
        input.ReadUInt16();
        input.ReadUInt32();
        input.ReadUInt32();
        // The code treats these as this chunk's size, a count that is zero on the final chunk, and
        // the total size of the whole payload.
        uint chunkSize = input.ReadUInt32();
        uint remainingBytes = input.ReadUInt32();
        uint totalSize = input.ReadUInt32();
        if (totalSize <= 0u)
        {
            return result;
        }

        long available = input.BaseStream.Length - input.BaseStream.Position;
        // A chunk larger than the bytes left in the stream is skipped without touching the buffer.
        if (chunkSize > available)
        {
            return result;
        }

        if (commentBuffer == null)
        {
            commentBuffer = new MemoryStream();
        }

        // If this chunk would take the gathered bytes past the stated total, the partial payload
        // is discarded and gathering starts again with a later chunk. Example: 800 bytes held, a
        // 300-byte chunk and a total of 1000 drop the buffer.
        if (commentBuffer.Length + chunkSize > totalSize)
        {
            commentBuffer.Dispose();
            commentBuffer = null;
            return result;
        }

        bytes = input.ReadBytes((int)chunkSize);
        commentBuffer.Write(bytes, 0, bytes.Length);
        // The final chunk copies the gathered bytes to payload and frees the buffer; only then is
        // true returned.
        if (remainingBytes == 0u)
        {
            result = true;
            payload = commentBuffer.ToArray();
            commentBuffer.Dispose();
            commentBuffer = null;
        }

        return result;
    }

    private void SetRop2()
    {
        this.Format.SetVisibility((PolyFillMode)input.ReadUInt16());
    }

    private void AddObject(FormatElement element)
    {
        reader.GetObjects().Add(element);
    }

    private void RemoveObject(uint index)
    {
        reader.GetObjects().Remove(index);
    }

    /// <summary>
    /// Fetched from the reader on each access rather than cached.
    /// </summary>
    private ShapeFormat4 Format { get { return this.reader.GetFormat(); } }
    private ImageInfoReader Info { get { return reader.GetInfo(); } }
    private RectangleF Viewport { get { return reader.GetViewport(); } }

    /// <summary>
    /// Returns null until an escape payload has been fully gathered.
    /// </summary>
    internal byte[] GetPayload() { return this.payload; }

    /// <summary>
    /// Compares half of the record size plus 6 with the high byte of the record type plus 3; equal
    /// values mean no image. Example: if that high byte were 9, a size of 18 gives (18+6)/2 = 12 =
    /// 9+3, so false is returned.
    /// </summary>
    private static bool HasBitmap(int size, RecordType2 type)
    {
        return ((size + 6) / 2) != ((int)type >> 8) + 3;
    }
}
