/*
 * Replays the records of a source metafile one at a time, reading each record's parameters and
 * turning them into calls on a render sink or changes to shared playback state. Window settings,
 * text and fill attributes and object selection go to the tracker's state, while viewport and
 * current point go to the tracker itself. Created brushes, fonts and placeholder objects are added
 * to the tracker's command list. Every record's bytes are appended to one memory stream walked by
 * a single reader, so each handler must read its fields in record order. Escape records can
 * rebuild an embedded metafile across several records, which is then exposed through GetImageData.
 */
using System;
using System.Drawing;
using System.IO;

/**
<summary>
Plays back metafile records and translates them into drawing commands.
</summary>
*/
internal sealed class MetafileRenderer
{
	private readonly GraphicsStateTracker m_tracker;
	/// <summary>
	/// Grows by each record's data during playback; before a handler runs, the reader sits at the
	/// start of the newest record.
	/// </summary>
	private MemoryStream stream;
	private ExtendedBinaryReader reader;
	private readonly RenderSink m_sink;
	
	private MemoryStream imageStream; // a stream where extracted embedded emf/wmf is accumulated
	private byte[] emfWmfData; // extracted emf/wmf
	
	internal MetafileRenderer(GraphicsStateTracker tracker, RenderSink sink)
	{
		m_tracker = tracker;
		m_sink = sink;
	}
	
	///<summary>
	///Begins record playback.
	///</summary>
	internal void Play()
	{
		PlayWithBounds(PointF.Empty, SizeF.Empty);
	}
	
	///<summary>
	///Begins record playback.
	///</summary>
	internal void PlayWithBounds(PointF offset, SizeF scale) 
	{
		// When the sink needs transformation, both the tracker size and the state start from the
		// source size.
		if (m_sink.NeedsTransformation())
		{
			m_tracker.SetSize(m_tracker.GetSource().GetSize());
			GetState().Set(m_tracker.GetSource().GetSize());
		}
		
		// A fresh stream and reader are used for each playback and closed once all records are
		// done.
		stream = new MemoryStream();
		reader = new ExtendedBinaryReader(stream);
		
		m_sink.Draw(offset, scale);
		
		for (int i = 0; i < GetReader().GetRecordCount(); i++)
		{
			ProcessRecord(GetReader().GetRecord(i));
			// Moving to the end after each handler means bytes a handler left unread never shift
			// where the next record starts.
			stream.Seek(0, SeekOrigin.End);
		}

		stream.Close();
	}
	
	///<summary>
	///Processes given record depending on its type.
	///</summary>
	private void ProcessRecord(MetafileRecord record)
	{
		// Data is appended at the end, then the position moves back by its length so the handler
		// reads this record's first byte. A record without data appends nothing.
		if (record.GetDataLength() > 0)
		{
			stream.Write(record.GetData(), 0, record.GetDataLength());
			stream.Position -= record.GetDataLength();
		}

		switch (record.GetRecordType())
		{
			#region State records
			
			case RecordType.SaveDC:
				SaveDC(); break;
			case RecordType.RestoreDC:
				RestoreDC(); break;
			case RecordType.SetMapMode:
				SetMapMode(); break;
			case RecordType.SetWindowOrg:
				SetWindowOrg(); break;
			case RecordType.SetWindowExt:
				SetWindowExt(); break;
			case RecordType.OffsetWindowOrg:
				OffsetWindowOrg(); break;
			case RecordType.ScaleWindowExt:
				ScaleWindowExt(); break;
			case RecordType.SetViewportOrg:
				SetViewportOrg(); break;
			case RecordType.SetViewportExt:
				SetViewportExt(); break;
			case RecordType.OffsetViewportOrg:
				OffsetViewportOrg(); break;
			case RecordType.ScaleViewportExt:
				ScaleViewportExt(); break;
			case RecordType.SetBkColor:
				SetBkColor(); break;
			case RecordType.SetBkMode:
				SetBkMode(); break;
			case RecordType.SetPolyFillMode:
				SetPolyFillMode(); break;
			case RecordType.SetTextColor:
				SetTextColor(); break;
			case RecordType.SetTextAlign:
				SetTextAlign(); break;
			case RecordType.SetTextCharExtra:
				SetTextCharExtra(); break;
			case RecordType.SetRop2:
				SetRop2(); break;
			
			#endregion
			
			#region Object records
			
			case RecordType.CreatePalette:
				CreatePalette(); break;
			case RecordType.CreateRegion:
				CreateRegion(); break;
			case RecordType.CreatePenIndirect:
				CreatePenIndirect(); break;
			case RecordType.CreateBrushIndirect:
				CreateBrushIndirect(); break;
			case RecordType.CreateFontIndirect:
				CreateFontIndirect(); break;
			case RecordType.CreatePatternBrush:
				CreatePatternBrush(); break;
			case RecordType.DibCreatePatternBrush:
				DibCreatePatternBrush(); break;
			case RecordType.SelectObject:
				SelectObject(); break;
			case RecordType.DeleteObject:
				DeleteObject(); break;
			
			#endregion
			
			#region Drawing records
			
			case RecordType.TextOut:
				TextOut(); break;
			case RecordType.ExtTextOut:
				ExtTextOut(); break;
			case RecordType.SetPixel:
				SetPixel(); break;
			case RecordType.MoveTo:
				MoveTo(); break;
			case RecordType.LineTo:
				LineTo(); break;
			case RecordType.Rectangle:
				Rectangle(); break;
			case RecordType.Polyline:
				Polyline(); break;
			case RecordType.Polygon:
				Polygon(); break;
			case RecordType.PolyPolygon:
				PolyPolygon(); break;
			case RecordType.Arc:
				Arc(); break;
			case RecordType.Ellipse:
				Ellipse(); break;
			case RecordType.Pie:
				Pie(); break;
			case RecordType.Chord:
				Chord(); break;
			case RecordType.RoundRect:
				RoundRect(); break;
			
			#endregion
			
			#region Bitmaps and escapes
			
			case RecordType.StretchDib:
				StretchDib(); break;
			case RecordType.DibStretchBlt:
				DibStretchBlt(); break;
			case RecordType.DibBitBlt:
				DibBitBlt(record.GetDataLength()); break;
			case RecordType.Escape:
				Escape(); break;
			default: // skip any command not listed here
				break;
			
			#endregion
		}
	}
	
	#region State record reading methods
	
	private void SaveDC()
	{
		m_tracker.Save();
	}
	
	private void RestoreDC()
	{
		m_tracker.Restore();
	}
	
	private void SetMapMode()
	{
		GetState().Set((CharsetKind)reader.ReadInt16());
		// Each window or viewport change is followed by Update so the state is recomputed from the
		// new values.
		GetState().Update();
	}
	
	private void SetWindowOrg()
	{
		GetState().Set(reader.ReadPointF());
		GetState().Update();
	}
	
	private void SetWindowExt()
	{
		GetState().Set(reader.ReadSizeF());
		GetState().Update();
	}
	
	private void OffsetWindowOrg()
	{
		// The offset is added to the current window origin: origin (10, 20) with offset (5, -5)
		// becomes (15, 15).
		PointF current = GetState().GetWindow().Location;
		PointF xy = reader.ReadPointF();
		GetState().Set(new PointF(current.X + xy.X, current.Y + xy.Y));
		GetState().Update();
	}
	
	private void ScaleWindowExt()
	{
		GetState().Set(ScaleSize(GetState().GetWindow().Size));
		GetState().Update();
	}
	
	private void SetViewportOrg()
	{
		// Viewport origin and extent are kept on the tracker rather than in the window state.
		m_tracker.SetLocation(reader.ReadPointF());
		GetState().Update();
	}
	
	private void SetViewportExt()
	{
		m_tracker.SetSize(reader.ReadSizeF());
		GetState().Update();
	}
	
	private void OffsetViewportOrg()
	{
		PointF current = GetBounds().Location;
		PointF xy = reader.ReadPointF();
		m_tracker.SetLocation(new PointF(current.X + xy.X, current.Y + xy.Y));
		GetState().Update();
	}
	
	///<summary>
	///Reads scale factors and applies them to the given size.
	///</summary>
	private SizeF ScaleSize(SizeF scale)
	{
		// Values are read as y denominator, y numerator, x denominator, x numerator, and a zero
		// denominator throws. Size 100 x 50 with x 2/1 and y 1/2 gives 200 x 25.
		int yDenom = reader.ReadInt16();
		int yNum = reader.ReadInt16();
		int xDenom = reader.ReadInt16();
		int xNum = reader.ReadInt16();

		if (yDenom == 0 || xDenom == 0)
			throw new Exception(StringTable.GetString2(-231350359));

		return new SizeF(scale.Width * xNum / xDenom, scale.Height * yNum / yDenom);
	}
	
	private void ScaleViewportExt()
	{
		m_tracker.SetSize(ScaleSize(GetBounds().Size));
		GetState().Update();
	}
	
	private void SetBkColor()
	{
		GetState().Set(reader.ReadColor());
	}
	
	private void SetBkMode()
	{
		GetState().Set((EnumKind)reader.ReadUInt16());
	}
	
	private void SetPolyFillMode()
	{
		GetState().Set((FillMode2)reader.ReadUInt16());
	}
	
	private void SetTextColor()
	{
		GetState().SetTextColor(reader.ReadColor());
	}
	
	private void SetTextAlign()
	{
		GetState().Set((AimKind)reader.ReadUInt16());
	}
	
	private void SetTextCharExtra()
	{
		int extra = reader.ReadInt16();
		GetState().Set(extra);
	}
	
	private void SetRop2()
	{
		GetState().Set((UInt16TypeKind)reader.ReadUInt16());
	}
	
	#endregion
	
	#region Object record reading methods
	
	private void CreatePalette()
	{
		// An empty object is added without reading the record, so the command list still gains an
		// entry for it.
		BlankObject obj = new BlankObject();
		AddObject(obj);
	}
	
	private void CreateRegion()
	{
		BlankObject obj = new BlankObject();
		AddObject(obj);
	}
	
	private void CreatePenIndirect()
	{
		// The pen's data is read into a BlankObject before it is added.
		BlankObject obj = new BlankObject();
		obj.Read(reader);
		AddObject(obj);
	}
	
	private void CreateBrushIndirect()
	{
		FillStyle fill = new FillStyle();
		fill.LoadLegacy(reader);
		AddObject(fill);
	}
	
	private void CreateFontIndirect()
	{
		FontRecord3 font = new FontRecord3();
		font.ReadFontRecord(reader);
		AddObject(font);
	}
	
	private void CreatePatternBrush()
	{
		FillStyle fill = new FillStyle();
		fill.LoadLegacyImage(reader);
		AddObject(fill);
	}
	
	private void DibCreatePatternBrush()
	{
		// A leading 32-bit value is skipped before the image data.
		reader.ReadUInt32();
		FillStyle fill = new FillStyle();
		fill.LoadRawImage(reader);
		AddObject(fill);
	}
	
	private void SelectObject()
	{
		// Object indices are 16-bit, and selecting only records the index in the state.
		uint index = reader.ReadUInt16();
		GetState().Set(index);
	}
	
	private void DeleteObject()
	{
		uint index = reader.ReadUInt16();
		RemoveObject(index);
	}
	
	#endregion
	
	#region Drawing record reading methods
	
	private void TextOut()
	{
		int length = reader.ReadUInt16();

		// A zero length ends the record here, so no text and no position are read.
		if (length == 0) 
			return;

		string text = reader.ReadFixedString(length, GetState().GetFont().GetEncoding());
		// Text of odd length is followed by one pad byte, which must be skipped before the
		// position.
		if ((length % 2) > 0)
			reader.ReadByte();

		PointF pos = reader.ReadPointF();
		m_sink.Draw(pos, text);
	}
	
	private void ExtTextOut()
	{
		// Unlike TextOut, the position comes before the length.
		PointF pos = reader.ReadPointF();
		
		int length = reader.ReadUInt16();
		
		if (length == 0) 
			return;
		
		int options = reader.ReadInt16();
		
		if (options != 0) // skip the clipping rectangle
			reader.ReadRectangleLtrb();

		string text = reader.ReadFixedString(length, GetState().GetFont().GetEncoding());
		m_sink.Draw(pos, text);
	}
	
	private void SetPixel()
	{
		Color color = reader.ReadColor();
		PointF pos = reader.ReadPointF();
		m_sink.Draw(pos, color);
	}
	
	private void MoveTo()
	{
		m_tracker.SetPoint(reader.ReadPointF());
	}
	
	private void LineTo()
	{
		PointF point = reader.ReadPointF();
		m_sink.Draw(point);
		// The current point moves only after the segment is drawn, so the next LineTo continues
		// from here.
		m_tracker.SetPoint(point);
	}
	
	private void Rectangle()
	{
		m_sink.Draw(reader.ReadRectangleLtrb());
	}
	
	private void Polyline()
	{
		m_sink.Draw(reader.ReadCountedPoints());
	}
	
	private void Polygon()
	{
		m_sink.Fill(reader.ReadCountedPoints());
	}
	
	private void PolyPolygon()
	{
		m_sink.Outline(reader.ReadCountedPolylines());
	}
	
	private void Arc()
	{
		PointF start = reader.ReadPointF();
		PointF end = reader.ReadPointF();
		RectangleF bounds = reader.ReadRectangleLtrb();
		m_sink.Draw(bounds, start, end);
	}
	
	private void Ellipse()
	{
		m_sink.Fill(reader.ReadRectangleLtrb());
	}
	
	private void Pie()
	{
		PointF start = reader.ReadPointF();
		PointF end = reader.ReadPointF();
		RectangleF bounds = reader.ReadRectangleLtrb();
		m_sink.Outline(bounds, start, end);
	}
	
	private void Chord()
	{
		PointF start = reader.ReadPointF();
		PointF end = reader.ReadPointF();
		RectangleF bounds = reader.ReadRectangleLtrb();
		m_sink.Fill(bounds, start, end);
	}
	
	private void RoundRect()
	{
		SizeF corner = reader.ReadSizeF();
		RectangleF bounds = reader.ReadRectangleLtrb();
		m_sink.Draw(bounds, corner);
	}
	
	#endregion
	
	#region Bitmap record reading methods
	
	private void StretchDib()
	{
		// Three 16-bit values are skipped, one more than in DibStretchBlt, before the shared
		// rectangle and image reading.
		reader.ReadUInt16();
		reader.ReadUInt16();
		reader.ReadUInt16();
		ReadBitmapRecord();
	}
	
	private void DibStretchBlt()
	{
		reader.ReadUInt16();
		reader.ReadUInt16();
		ReadBitmapRecord();
	}

	private void ReadBitmapRecord()
	{
		RectangleF source = reader.ReadRectangleF();
		RectangleF destination = reader.ReadRectangleF();
		
		byte[] imgData;
		// Everything left in the stream after the two rectangles is taken as image data, and
		// nothing is drawn when none remains.
		int restLength = (int) (reader.BaseStream.Length - reader.BaseStream.Position);
		
		if (restLength < 1)
		    return;
			
		byte[] dataBuffer = reader.ReadBytes(restLength);
			
		imgData = ImageFormatDetector.ReadWmfWithHeader(dataBuffer);

		// If an embedded metafile is being collected from escape records and the converted data
		// cannot be loaded as an image, the collected bytes are drawn instead and the collection
		// is dropped.
		if (imageStream != null && imageStream.Length > 0)
		{
			using (MemoryStream tmpStream = new MemoryStream(imgData))
			{
				try
				{
					// Loading is only a test, and the image is disposed at once.
					Image image = Image.FromStream(tmpStream);
					image.Dispose();
				}
				catch
				{
					imgData = imageStream.ToArray();
					imageStream.Dispose();
					imageStream = null;
				}
			}
		}
		
		m_sink.Draw(source, destination, imgData);
	}
	
	private void DibBitBlt(int len)
	{
		if (HasBitmap(len, RecordType.DibBitBlt))
		{
			reader.ReadInt32();
			float y = reader.ReadUInt16();
			float x = reader.ReadUInt16();
			RectangleF source = reader.ReadRectangleF();
			// With a bitmap, the destination sits at the read x, y with the source's size.
			RectangleF destination = new RectangleF(x, y, source.Width, source.Height);
			
			// The image is the final len - 16 bytes, and nothing is drawn if that is zero or less.
			int length = len - 16;
			if (length > 0) 
			{
				byte[] data = reader.ReadBytes(length);
				byte[] imgData = ImageFormatDetector.ReadWmfWithHeader(data);
				
				m_sink.Draw(destination, source, imgData);
			}
		}
		else
		{
			// Without a bitmap, only the operation and a rectangle are read, and only PatternCopy
			// draws anything, as an outline of the box.
			ImageKind2 operation = (ImageKind2)reader.ReadInt32();
			reader.ReadUInt16();
			reader.ReadUInt16();
			reader.ReadUInt16();

			RectangleF box = reader.ReadRectangleF();

			switch (operation)
			{
				case ImageKind2.PatternCopy:
					m_sink.Outline(box);
					break;
			}
		}
	}
	
	/// <summary>
	/// Reads an escape record that carries a chunk of an embedded enhanced metafile.
	/// </summary>
	private bool Escape()
	{
		bool ret = false;
		ushort function = reader.ReadUInt16();
		
		// Only escape function 15 with a length of at least 34 and the expected identifier and
		// comment type is handled; anything else returns false at once.
		if (function != 15)
			return ret;
			
		ushort length = reader.ReadUInt16();
		if (length < 34)
			return ret;
			
		uint identifier = reader.ReadUInt32();
		uint commentType = reader.ReadUInt32();
		if (identifier != 0x43464D57 || commentType != 1)
			return ret;
		
		// Four fields are skipped before the chunk size, the bytes still to come and the total
		// size.
		reader.ReadUInt32();
		reader.ReadUInt16();
		reader.ReadUInt32();
		reader.ReadUInt32();
		
		uint chunkSize = reader.ReadUInt32();
		uint remainingBytes = reader.ReadUInt32();
		uint totalSize = reader.ReadUInt32();
		
		if (totalSize <= 0)
			return ret;

		if (imageStream == null)
			imageStream = new MemoryStream();

		// Chunks are appended to imageStream in the order the records arrive.
		byte[] data = reader.ReadBytes((int) chunkSize);
		imageStream.Write(data, 0, data.Length);

		// When no bytes remain, the collected data is copied to emfWmfData and the buffer is
		// released, so a later escape starts a new collection.
		if (remainingBytes == 0)
		{
			ret = true;
			emfWmfData = imageStream.ToArray();
			imageStream.Dispose();
			imageStream = null;
		}

		return ret;
	}
	
	#endregion
	
	#region Helpers
	
	private void AddObject(IUnsignedValue obj)
	{
		m_tracker.GetCommands().Add(obj);
	}
	
	private void RemoveObject(uint index)
	{
		m_tracker.GetCommands().Remove(index);
	}
	
	private PlaybackState GetState()
	{
		return m_tracker.GetState();
	}
	
	private VsdReader GetReader()
	{
		return m_tracker.GetSource();
	}
	
	private RectangleF GetBounds()
	{
		return m_tracker.GetBounds();
	}
	
	/// <summary>
	/// Returns the embedded metafile extracted from escape records.
	/// </summary>
	internal byte[] GetImageData()
	{
		// Null until an escape sequence has been completed.
		return emfWmfData;
	}
	
	private static bool HasBitmap(int length, RecordType type)
	{
		// Compares the record size in 16-bit words, counting 6 extra bytes, with the high byte of
		// the record type plus 3, and any difference means bitmap data is present. For example, a
		// type whose high byte is 8 expects 11 words, which len 16 gives exactly, so no bitmap.
		return (length + 6) / 2 != ((int)type >> 8) + 3;
	}
	
	#endregion
}
