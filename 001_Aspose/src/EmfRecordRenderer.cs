/*
 * Replays enhanced-metafile records. ProcessRecord sends each record, by type, to a handler. The
 * handler reads the record's fields from the stream returned by bmyz(), updates the state held by
 * bmyv() or the current position, and passes geometry, text, images and clip operations to the
 * drawing target returned by bmza(). GDI comment records can carry EMF+ data, which is parsed into
 * a separate bitmap renderer, and renderFlags decides whether ordinary GDI records are drawn as
 * well. Several handlers seek inside the record from its start position, so field reads must stay
 * in record order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

internal sealed class EmfRecordRenderer : iie
{
	/// <summary>
	/// Holds the RenderGdi and ParseEmfPlus bits: the constructor sets exactly one, and
	/// ProcessComment later sets or clears RenderGdi after each EMF+ comment it parses.
	/// </summary>
	private jcd renderFlags;

	/// <summary>
	/// Receives the records of every EMF+ comment; its page is wrapped and added to the target when
	/// the parser reports end of file or a device-context request.
	/// </summary>
	private BitmapRenderer emfPlusRenderer;

	/// <summary>
	/// Stream position of the current poly-text record's start, set by PolyTextOutA so that
	/// ReadPolyTextEntry can resolve each string offset against it.
	/// </summary>
	private long polyTextRecordStart;

	internal EmfRecordRenderer(ImageReader reader, GraphicsRecorder recorder)
		: base(reader, recorder)
	{
		// EMF+ parsing is enabled only when both checks on reader.saq() return true; otherwise GDI
		// records are drawn from the first record on.
		bool num = reader.saq().aohl() && reader.saq().aohx();
		renderFlags = (!num) ? jcd.RenderGdi : jcd.ParseEmfPlus;
		// Created at 1 by 1 pixels as PNG, with the recorder's resolver.
		emfPlusRenderer = (BitmapRenderer)ImageFactory.bqtu(ImageFactory.bqtt, 1, 1, ImageFormat.Png, (Aspose.Cells.Rendering.ImageOrPrintOptions)null, (Stream)null, (IStateFlags)null, recorder.GetResolver());
		emfPlusRenderer.bkyi(true);
	}

	protected override void ProcessRecord(WmfRecord record)
	{
		// While RenderGdi is clear, only comment records get through, so EMF+ parsing can go on
		// and turn GDI drawing back on.
		if ((renderFlags & jcd.RenderGdi) != jcd.RenderGdi && record.xkl() != RecordType2.GdiComment)
		{
			return;
		}
		switch (record.xkl())
		{
		default:
			break;
		case RecordType2.SaveDC:
			SaveDc();
			break;
		case RecordType2.RestoreDC:
			RestoreDc();
			break;
		case RecordType2.SetMapMode:
			SetMapMode();
			break;
		case RecordType2.SetIcmMode:
			SetIcmMode();
			break;
		case RecordType2.SetArcDirection:
			SetArcDirection();
			break;
		case RecordType2.SetWindowOrgEx:
			SetWindowOrigin();
			break;
		case RecordType2.SetWindowExtEx:
			SetWindowExtent();
			break;
		case RecordType2.ScaleWindowExtEx:
			ScaleWindowExtent();
			break;
		case RecordType2.SetViewportOrgEx:
			SetViewportOrigin();
			break;
		case RecordType2.SetViewportExtEx:
			SetViewportExtent();
			break;
		case RecordType2.ScaleViewportExtEx:
			ScaleViewportExtent();
			break;
		case RecordType2.SetBrushOrgEx:
			SetBrushOrigin();
			break;
		case RecordType2.SelectObject:
			SelectObject();
			break;
		case RecordType2.DeleteObject:
			DeleteObject();
			break;
		case RecordType2.CreatePen:
			CreatePen();
			break;
		case RecordType2.ExtCreatePen:
			ExtCreatePen();
			break;
		case RecordType2.CreateBrushIndirect:
			CreateBrushIndirect();
			break;
		case RecordType2.CreateDibPatternBrushPt:
			CreateDibPatternBrush();
			break;
		case RecordType2.CreateMonoBrush:
			CreateMonoBrush();
			break;
		case RecordType2.ExtCreateFontIndirectW:
			CreateFont();
			break;
		case RecordType2.CreatePalette:
			CreatePalette();
			break;
		case RecordType2.SetRop2:
			SetRop2();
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
		case RecordType2.SetStretchBltMode:
			SetStretchBltMode();
			break;
		case RecordType2.SetMiterLimit:
			SkipMiterLimit();
			break;
		case RecordType2.ModifyWorldTransform:
			ModifyWorldTransform();
			break;
		case RecordType2.SetWorldTransform:
			SetWorldTransform();
			break;
		case RecordType2.MoveToEx:
			MoveTo();
			break;
		case RecordType2.LineTo:
			LineTo();
			break;
		case RecordType2.SetPixelV:
			SetPixel();
			break;
		case RecordType2.Rectangle:
			DrawRectangle();
			break;
		case RecordType2.RoundRect:
			DrawRoundRectangle();
			break;
		case RecordType2.Polyline:
			// The flag argument tells the shared handlers which variant arrived: the *16 kinds
			// pass the flag that IsCompressed tests, and the *To kinds pass the flag that
			// UsesCurrentPosition tests.
			Polyline(default(ayd));
			break;
		case RecordType2.Polyline16:
			Polyline(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines);
			break;
		case RecordType2.PolylineTo:
			Polyline(ayd.GdipDrawPathRecordFlagsIsDrawFlat);
			break;
		case RecordType2.PolylineTo16:
			Polyline(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines | ayd.GdipDrawPathRecordFlagsIsDrawFlat);
			break;
		case RecordType2.PolyBezier:
			PolyBezier(default(ayd));
			break;
		case RecordType2.PolyBezier16:
			PolyBezier(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines);
			break;
		case RecordType2.PolyBezierTo:
			PolyBezier(ayd.GdipDrawPathRecordFlagsIsDrawFlat);
			break;
		case RecordType2.PolyBezierTo16:
			PolyBezier(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines | ayd.GdipDrawPathRecordFlagsIsDrawFlat);
			break;
		case RecordType2.PolyPolyline:
			PolyPolyline(default(ayd));
			break;
		case RecordType2.PolyPolyline16:
			PolyPolyline(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines);
			break;
		case RecordType2.Polygon:
			Polygon(default(ayd));
			break;
		case RecordType2.Polygon16:
			Polygon(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines);
			break;
		case RecordType2.PolyPolygon:
			PolyPolygon(default(ayd));
			break;
		case RecordType2.PolyPolygon16:
			PolyPolygon(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines);
			break;
		case RecordType2.PolyDraw:
			PolyDraw(default(ayd));
			break;
		case RecordType2.PolyDraw16:
			PolyDraw(ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines);
			break;
		case RecordType2.Arc:
			DrawArc(default(ayd));
			break;
		case RecordType2.ArcTo:
			// ArcTo passes GdipDrawClipBeginRecordFlags, which DrawArc tests to move the current
			// position to the arc's end point.
			DrawArc(ayd.GdipDrawClipBeginRecordFlags);
			break;
		case RecordType2.Ellipse:
			DrawEllipse();
			break;
		case RecordType2.Chord:
			DrawChord();
			break;
		case RecordType2.Pie:
			DrawPie();
			break;
		case RecordType2.ExtTextOutW:
			ExtTextOutW();
			break;
		case RecordType2.ExtTextOutA:
			ExtTextOutA();
			break;
		case RecordType2.PolyTextOutW:
			PolyTextOutW();
			break;
		case RecordType2.PolyTextOutA:
			PolyTextOutA();
			break;
		case RecordType2.BeginPath:
			BeginPath();
			break;
		case RecordType2.EndPath:
			EndPath();
			break;
		case RecordType2.CloseFigure:
			CloseFigure();
			break;
		case RecordType2.FillPath:
			FillPath();
			break;
		case RecordType2.StrokePath:
			StrokePath();
			break;
		case RecordType2.StrokeAndFillPath:
			StrokeAndFillPath();
			break;
		case RecordType2.GdiComment:
			ProcessComment();
			break;
		case RecordType2.StretchDIBits:
			StretchDibits();
			break;
		case RecordType2.StretchBlt:
			StretchBlt();
			break;
		case RecordType2.BitBlt:
			BitBlt();
			break;
		case RecordType2.AlphaBlend:
			AlphaBlend();
			break;
		case RecordType2.IntersectClipRect:
			IntersectClipRect();
			break;
		case RecordType2.ExtSelectClipRgn:
			ExtSelectClipRegion();
			break;
		case RecordType2.SelectClipPath:
			SelectClipPath();
			break;
		case RecordType2.GradientFill:
			GradientFill();
			break;
		}
	}

	/// <summary>
	/// The value is read and discarded; no state changes.
	/// </summary>
	private void SkipMiterLimit()
	{
		bmyz().ReadSingle();
	}

	private void StretchDibits()
	{
		// Steps back 8 bytes to the record's start; the offsets read below are added to this
		// value, so a record at 1000 with an offset of 80 reads from 1080.
		long num2 = bmyz().BaseStream.Position - 8;
		bmyz().avkc();
		int num4 = bmyz().ReadInt32();
		int num6 = bmyz().ReadInt32();
		int num8 = bmyz().ReadInt32();
		int num10 = bmyz().ReadInt32();
		int num12 = bmyz().ReadInt32();
		int num14 = bmyz().ReadInt32();
		int num16 = bmyz().ReadInt32();
		int num18 = bmyz().ReadInt32();
		int num20 = bmyz().ReadInt32();
		int num22 = bmyz().ReadInt32();
		bmyz().ReadInt32();
		uint num24 = (uint)bmyz().ReadInt32();
		jdn val = (jdn)num24;
		int num26 = bmyz().ReadInt32();
		int num28 = bmyz().ReadInt32();
		// Destination rectangle, from the first two integers and the last two, which are read
		// after the operation code.
		RectangleF val2 = new RectangleF((float)num4, (float)num6, (float)num26, (float)num28);
		// With no bitmap bytes, only the destination rectangle is passed to Stroke and no block is
		// read.
		if (num22 == 0)
		{
			bmza().Stroke(val2);
			return;
		}
		// Either of these raster operations sets bhod on the target before the bitmap is drawn.
		if (val == jdn.SrcAnd || val == jdn.PatInvert)
		{
			bmza().bhod = true;
		}
		// Reads two blocks, given as offset and length pairs, with each offset relative to the
		// record start.
		byte[] array = ImageFormatHelper.ReadBitmapBlockAt(bmyz(), num2 + num16, num18, num2 + num20, num22);
		RectangleF val3 = new RectangleF((float)num8, (float)num10, (float)num12, (float)num14);
		bmza().Fill(val3, val2, array);
	}

	/// <summary>
	/// Handles stretch blits and, when hasSourceSize is false, plain blits; the raster operation,
	/// source transform and background color go to RecordImage together with the bitmap.
	/// </summary>
	private void StretchBlt(bool hasSourceSize = true)
	{
		long num2 = bmyz().BaseStream.Position - 8;
		bmyz().avkc();
		int num4 = bmyz().ReadInt32();
		int num6 = bmyz().ReadInt32();
		int num8 = bmyz().ReadInt32();
		int num10 = bmyz().ReadInt32();
		jdn val = (jdn)bmyz().ReadUInt32();
		int num12 = bmyz().ReadInt32();
		int num14 = bmyz().ReadInt32();
		System.Drawing.Drawing2D.Matrix val2 = bmyz().avki();
		Color val3 = bmyz().avkd();
		bmyz().ReadUInt32();
		uint num16 = bmyz().ReadUInt32();
		uint num18 = bmyz().ReadUInt32();
		uint num20 = bmyz().ReadUInt32();
		uint num22 = bmyz().ReadUInt32();
		RectangleF val4 = new RectangleF((float)num4, (float)num6, (float)num8, (float)num10);
		// Without bitmap bytes, only SrcCopy and PatCopy produce output, the destination rectangle
		// through Stroke; any other operation draws nothing, and the source size fields are not
		// read.
		if (num22 == 0)
		{
			if (val == jdn.SrcCopy || val == jdn.PatCopy)
			{
				bmza().Stroke(val4);
			}
			return;
		}
		// The source size follows the offset fields; when it is absent the destination size is
		// reused, so a 40 by 30 destination gives a 40 by 30 source.
		int num24 = hasSourceSize ? bmyz().ReadInt32() : num8;
		int num26 = hasSourceSize ? bmyz().ReadInt32() : num10;
		byte[] array = ImageFormatHelper.ReadBitmapBlockAt(bmyz(), num2 + num16, num18, num2 + num20, num22);
		RectangleF val5 = new RectangleF((float)num12, (float)num14, (float)num24, (float)num26);
		bmza().RecordImage(val5, val4, val2, val3, val, array);
	}

	private void BitBlt()
	{
		// A bit-block transfer has no source size fields; its source size is the destination size.
		StretchBlt(false);
	}

	/// <summary>
	/// Of the four blend bytes, only the last is kept; the source transform and color are read and
	/// skipped, and the bitmap goes to Fill with the source and destination rectangles.
	/// </summary>
	private void AlphaBlend()
	{
		long num = bmyz().BaseStream.Position - 8;
		bmyz().avkc();
		int num2 = bmyz().ReadInt32();
		int num3 = bmyz().ReadInt32();
		int num4 = bmyz().ReadInt32();
		int num5 = bmyz().ReadInt32();
		bmyz().ReadByte();
		bmyz().ReadByte();
		bmyz().ReadByte();
		int num6 = bmyz().ReadByte();
		int num7 = bmyz().ReadInt32();
		int num8 = bmyz().ReadInt32();
		bmyz().avki();
		bmyz().avkd();
		bmyz().ReadUInt32();
		uint num9 = bmyz().ReadUInt32();
		uint num10 = bmyz().ReadUInt32();
		uint num11 = bmyz().ReadUInt32();
		uint num12 = bmyz().ReadUInt32();
		RectangleF val = new RectangleF((float)num2, (float)num3, (float)num4, (float)num5);
		if (num12 == 0)
		{
			bmza().Stroke(val);
			return;
		}
		int num13 = bmyz().ReadInt32();
		int num14 = bmyz().ReadInt32();
		byte[] array = ImageFormatHelper.ReadBitmapBlockAt(bmyz(), num + num9, num10, num + num11, num12);
		// When the kept blend byte is 1, the trailing num12 bytes of the block, matching the
		// length from the record, are repacked into a PNG with alpha for each pixel.
		if (num6 == 1)
		{
			byte[] array2 = new byte[num12];
			int num15 = array.Length - (int)num12;
			for (int i = num15; i < array.Length; i++)
			{
				array2[i - num15] = array[i];
			}
			MemoryStream stream = new MemoryStream(array);
			// The whole block is decoded only to learn the bitmap's width and height.
			using (Bitmap val2 = (Bitmap)Image.FromStream(stream))
			{
				using (Bitmap val3 = new Bitmap(val2.Width, val2.Height))
				{
					int width = val3.Width;
					int height = val3.Height;
					int num16 = 0;
					// Rows are filled from the bottom up, four bytes per pixel in blue, green,
					// red, alpha order; bytes 10, 20, 30, 255 give an opaque pixel with red 30,
					// green 20 and blue 10.
					for (int num17 = height - 1; num17 >= 0; num17--)
					{
						for (int j = 0; j < width; j++)
						{
							int num18 = array2[num16++];
							int num19 = array2[num16++];
							int num20 = array2[num16++];
							int num21 = array2[num16++];
							val3.SetPixel(j, num17, Color.FromArgb(num21, num20, num19, num18));
						}
					}
					MemoryStream memoryStream = new MemoryStream();
					val3.Save(memoryStream, ImageFormat.Png);
					// The PNG replaces the raw block that is passed to Fill.
					array = memoryStream.ToArray();
				}
			}
		}
		RectangleF val4 = new RectangleF((float)num7, (float)num8, (float)num13, (float)num14);
		bmza().Fill(val4, val, array);
	}

	private void SetStretchBltMode()
	{
		bmyv().byqr((ShapeKind3)bmyz().ReadInt32());
	}

	private void ModifyWorldTransform()
	{
		System.Drawing.Drawing2D.Matrix val = bmyz().avki();
		MatrixOrderKind val2 = (MatrixOrderKind)bmyz().ReadInt32();
		bmyv().byqr(val, val2);
		bmza().CommitPolyline();
	}

	private void SetWorldTransform()
	{
		System.Drawing.Drawing2D.Matrix val = bmyz().avki();
		bmyv().byqr(val);
		bmza().CommitPolyline();
	}

	private void BeginPath()
	{
		bmza().BeginPolyline();
	}

	private void EndPath()
	{
		bmza().EndPolyline();
	}

	/// <summary>
	/// CloseFigure maps to FlushPathFill, the same call PolyDraw makes for points flagged as
	/// closing a figure.
	/// </summary>
	private void CloseFigure()
	{
		bmza().FlushPathFill();
	}

	private void FillPath()
	{
		bmza().FinishFill();
	}

	private void StrokePath()
	{
		bmza().FinishStroke();
	}

	private void StrokeAndFillPath()
	{
		bmza().FinishStrokeAndFill();
	}

	private void SetIcmMode()
	{
		bmyv().byqr((LineCapKind2)bmyz().ReadInt32());
	}

	/// <summary>
	/// Acts only on the mode value 5. With region data, only the first rectangle after the header
	/// and bounds is used; with no data or a zero rectangle count, the copy is recorded with a null
	/// shape.
	/// </summary>
	private void ExtSelectClipRegion()
	{
		int num = bmyz().ReadInt32();
		if (bmyz().ReadInt32() != 5)
		{
			return;
		}
		FilledShape val = null;
		if (num > 0)
		{
			bmyz().ReadUInt32();
			bmyz().ReadUInt32();
			// The third header value is the rectangle count; the other header values and the
			// bounds are read only to move the stream forward.
			uint num2 = bmyz().ReadUInt32();
			bmyz().ReadUInt32();
			RectangleF.FromLTRB((float)bmyz().ReadInt32(), (float)bmyz().ReadInt32(), (float)bmyz().ReadInt32(), (float)bmyz().ReadInt32());
			if (num2 > 0)
			{
				val = FilledShape.qks(RectangleF.FromLTRB((float)bmyz().ReadInt32(), (float)bmyz().ReadInt32(), (float)bmyz().ReadInt32(), (float)bmyz().ReadInt32()));
			}
		}
		bmza().RecordPathOperationWithPath(PathOperation.Copy, val);
	}

	private void IntersectClipRect()
	{
		System.Drawing.RectangleF val = bmyz().avkc();
		ClipToRectangle(val);
	}

	/// <summary>
	/// Transforms the top-left and bottom-right corners through the matrix from bmyv().byrs() and
	/// rebuilds a rectangle from them; under a scale of 2, (10, 20, 30, 40) becomes (20, 40, 60,
	/// 80).
	/// </summary>
	private void ClipToRectangle(System.Drawing.RectangleF rectangle)
	{
		PointF[] array = new PointF[2]
		{
			rectangle.Location,
			rectangle.Location
		};
		// array2 is the same array object, so shifting its second point moves the corner that
		// TransformPoints receives.
		PointF[] array2 = array;
		array2[1].X += rectangle.Width;
		array2[1].Y += rectangle.Height;
		bmyv().byrs().TransformPoints(array);
		RectangleF val = new RectangleF(array[0], new SizeF(array[1].X - array[0].X, array[1].Y - array[0].Y));
		bmza().Clip(val);
	}

	private void SelectClipPath()
	{
		int num = bmyz().ReadInt32();
		bmza().RecordPathOperation((PathOperation)num);
	}

	/// <summary>
	/// SaveDc and RestoreDc mirror each other: the target is pushed before bmzb() and popped after
	/// bmzc().
	/// </summary>
	private void SaveDc()
	{
		bmza().PushState();
		bmzb();
	}

	private void RestoreDc()
	{
		bmzc();
		bmza().PopState();
	}

	/// <summary>
	/// Each window and viewport mapping change here ends with bmyv().byrq(), except
	/// ScaleWindowExtent, which scales the matrix from byrp directly.
	/// </summary>
	private void SetMapMode()
	{
		bmyv().byqr((ObjectIndex)bmyz().ReadInt32());
		bmyv().byrq();
	}

	private void SetArcDirection()
	{
		bmyz().ReadInt32();
	}

	private void SetPolyFillMode()
	{
		bmyv().byqr((FillRule)bmyz().ReadUInt32());
	}

	private void SetWindowOrigin()
	{
		bmyv().byqr(bmyz().avka());
		bmyv().byrq();
	}

	private void SetWindowExtent()
	{
		System.Drawing.SizeF val = bmyz().avkb();
		bmyv().byqr(val);
		bmyv().byrq();
	}

	/// <summary>
	/// Reads two numerator and denominator pairs and scales the given extent; 100 by 50 with 2/1
	/// and 3/2 gives 200 by 75. Any zero value throws an invalid-data exception before any
	/// division.
	/// </summary>
	private System.Drawing.SizeF ScaleExtent(System.Drawing.SizeF denominator)
	{
		int num = bmyz().ReadInt32();
		int num2 = bmyz().ReadInt32();
		int num3 = bmyz().ReadInt32();
		int num4 = bmyz().ReadInt32();
		if (num == 0 || num2 == 0 || num3 == 0 || num4 == 0)
		{
			throw CellsHelpers.CreateCellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301249727));
		}
		return new SizeF(denominator.Width * (float)num / (float)num2, denominator.Height * (float)num3 / (float)num4);
	}

	/// <summary>
	/// Scales the matrix from byrp by the new extent over the current extent, so a width growing
	/// from 100 to 200 scales x by 2; the stored extent is not changed here.
	/// </summary>
	private void ScaleWindowExtent()
	{
		RectangleF num = bmyv().byqx();
		SizeF val = ScaleExtent(num.Size);
		System.Drawing.Drawing2D.Matrix val2 = bmyv().byrp();
		float width = val.Width;
		num = bmyv().byqx();
		float x = width / num.Size.Width;
		float height = val.Height;
		num = bmyv().byqx();
		val2.Scale(x, height / num.Size.Height);
	}

	private void SetBrushOrigin()
	{
		// The point is read and discarded.
		bmyz().avka();
	}

	private void SetViewportOrigin()
	{
		bmzb(bmyz().avka());
		bmyv().byrq();
	}

	private void SetViewportExtent()
	{
		System.Drawing.SizeF val = bmyz().avkb();
		bmyt(val);
		bmyv().byqs(val);
		bmyv().byrq();
	}

	private void ScaleViewportExtent()
	{
		// Scales the size from bmyx() and stores the result with bmyt.
		bmyt(ScaleExtent(bmyx().Size));
		bmyv().byrq();
	}

	private void SetTextAlign()
	{
		bmyv().byqr((AlignmentFlags)bmyz().ReadUInt32());
	}

	private void SetTextColor()
	{
		bmyv().byqs(bmyz().avkd());
	}

	private void SetBackgroundMode()
	{
		bmyv().byqr((FillKind2)bmyz().ReadInt32());
	}

	private void SetBackgroundColor()
	{
		bmyv().byqr(bmyz().avkd());
	}

	private void SetRop2()
	{
		bmyv().byqr((PolyFillMode)bmyz().ReadInt32());
	}

	/// <summary>
	/// ANSI text records take the same path as the wide-character record, including the same text
	/// reader.
	/// </summary>
	private void ExtTextOutA()
	{
		ExtTextOutW();
	}

	/// <summary>
	/// Each entry holds a reference point, character count, string offset, option value, rectangle
	/// and a skipped value; an option of 2 first fills the rectangle with bmyv().byqy()'s color,
	/// forced to full alpha.
	/// </summary>
	private void ReadPolyTextEntry()
	{
		PointF location = bmyz().avka();
		int length = bmyz().ReadInt32();
		int offString = bmyz().ReadInt32();
		int actualEmbeddingSizeScale = bmyz().ReadInt32();
		RectangleF rectangle = bmyz().avkc();
		if (actualEmbeddingSizeScale == 2)
		{
			var solidBrush = new System.Drawing.SolidBrush(Color.FromArgb(255, bmyv().byqy().R, bmyv().byqy().G, bmyv().byqy().B));
			bmza().RecordFilledRectangle(rectangle, solidBrush);
		}
		bmyz().ReadInt32();
		// The string lies elsewhere in the record, so the position is saved, the reader seeks to
		// record start plus offset, and the position is restored so the next entry is read from
		// just after this one.
		long next = bmyz().BaseStream.Position;
		bmyz().BaseStream.Position = polyTextRecordStart + offString;
		string text = bmyz().avkb(length);
		bmyz().BaseStream.Position = next;
		// Zero-length entries are read but not drawn.
		if (length != 0)
		{
			bmza().Stroke(location, text);
		}
	}

	/// <summary>
	/// recordSize is the number of record bytes already consumed, and num keeps that count in step
	/// with each read so the spacing values can be found; from ExtTextOutW it starts at 36, reaches
	/// 76 before the text, and 5 characters make it 86.
	/// </summary>
	private void DrawText(int recordSize)
	{
		int num = recordSize;
		PointF val = bmyz().avka();
		num += 8;
		// With the update-current-position alignment, the point from the record is ignored and the
		// text starts at the current position, which moves on afterwards by the total spacing.
		bool flag = (bmyv().byrb() & AlignmentFlags.UpdateCurrentPosition) != 0;
		if (flag)
		{
			val = new PointF(bmyy().X, bmyy().Y);
		}
		int num2 = bmyz().ReadInt32();
		num += 4;
		bmyz().ReadInt32();
		num += 4;
		axv val2 = (axv)bmyz().ReadInt32();
		num += 4;
		RectangleF rectangle = bmyz().avkc();
		num += 16;
		Brush brush;
		// An opaque option fills the rectangle with byqy()'s color at full alpha before the text
		// is drawn.
		if ((val2 & axv.Opaque) != 0)
		{
			int alpha = 255;
			Color val3 = bmyv().byqy();
			byte r = val3.R;
			Color val4 = bmyv().byqy();
			byte g = val4.G;
			Color val5 = bmyv().byqy();
			brush = new SolidBrush(Color.FromArgb(alpha, r, g, val5.B));
			bmza().RecordFilledRectangle(rectangle, brush);
		}
		if ((val2 & axv.Clipped) != 0)
		{
			ClipToRectangle(rectangle);
		}
		int num3 = bmyz().ReadInt32();
		num += 4;
		string text;
		if ((val2 & axv.GlyphIndex) != 0)
		{
			int[] array = bmyz().avjz(num2);
			text = GlyphIndicesToString(array);
		}
		else
		{
			text = bmyz().avkb(num2);
		}
		num += num2 * 2;
		// Empty text returns here, so nothing is drawn and the current position does not move.
		if (num2 == 0)
		{
			return;
		}
		int num4 = 0;
		try
		{
			// Spacing is read only when its offset is at or after the bytes consumed so far, the
			// text is no longer than the count, and neither RtlReading nor Pdy is set; the gap is
			// skipped first. Values 7, 8 and 9 sum to 24.
			if (num3 >= num && text.Length <= num2 && (val2 & (axv.RtlReading | axv.Pdy)) == 0)
			{
				bmyz().ReadBytes(num3 - num);
				bmyv().byqr(new uint[num2]);
				for (int i = 0; i < num2; i++)
				{
					bmyv().byrv()[i] = bmyz().ReadUInt32();
					num4 += (int)bmyv().byrv()[i];
				}
			}
		}
		catch
		{
			bmyv().byqr((uint[])null);
			num4 = 0;
		}
		bmza().Stroke(val, text);
		if (flag)
		{
			// Moves horizontally only: a start x of 100 with spacing 24 leaves the current
			// position at x 124.
			bmyt(new PointF(val.X + (float)num4, val.Y));
		}
	}

	/// <summary>
	/// Reads the header up to the two scales, counting the 8 bytes before the bounds, and draws the
	/// text between SaveDc and RestoreDc, so that scale and clip changes made for it are bracketed.
	/// </summary>
	private void ExtTextOutW()
	{
		int num = 8;
		bmyz().avkc();
		num += 16;
		int num2 = bmyz().ReadInt32();
		num += 4;
		float num3 = bmyz().ReadSingle();
		num += 4;
		float num4 = bmyz().ReadSingle();
		num += 4;
		SaveDc();
		// When the mode value is 1, both scales go to the state, and a zero scale is replaced by
		// 1.
		if (num2 == 1)
		{
			bmyv().byqr((num3 == 0f) ? 1f : num3);
			bmyv().byqs((num4 == 0f) ? 1f : num4);
		}
		DrawText(num);
		RestoreDc();
	}

	private void PolyTextOutW()
	{
		PolyTextOutA();
	}

	/// <summary>
	/// Records the record start for string offsets, skips the bounds, mode and both scales, and
	/// reads the entry count; each entry then reads its own string by seeking.
	/// </summary>
	private void PolyTextOutA()
	{
		polyTextRecordStart = bmyz().BaseStream.Position - 8;
		bmyz().avkc();
		bmyz().ReadInt32();
		bmyz().ReadSingle();
		bmyz().ReadSingle();
		int num = bmyz().ReadInt32();
		for (int i = 0; i < num; i++)
		{
			ReadPolyTextEntry();
		}
	}

	/// <summary>
	/// Maps each glyph index through the format table reached from bmyv() to a code index, then to
	/// a string through CharUtility, and joins the results; one index can give a string of any
	/// length.
	/// </summary>
	private string GlyphIndicesToString(int[] rgChars)
	{
		CellFormatTable val = bmyv().byqw().ajbh().awuc();
		StringBuilder stringBuilder = new StringBuilder(rgChars.Length);
		int[] array = rgChars;
		foreach (int num in array)
		{
			int puniIndex = val.FindFormatByIndex(num).pbu();
			string value = CharUtility.asbg().asbh(puniIndex);
			stringBuilder.Append(value);
		}
		return stringBuilder.ToString();
	}

	private void DrawRectangle()
	{
		System.Drawing.RectangleF val = bmyz().avkc();
		bmza().Fill(val);
	}

	private void DrawRoundRectangle()
	{
		System.Drawing.RectangleF val = bmyz().avkc();
		System.Drawing.SizeF val2 = bmyz().avkb();
		bmza().Fill(val, val2);
	}

	private void MoveTo()
	{
		// Pending path data is flushed before the current position jumps.
		bmza().FlushPath();
		bmyt(bmyz().avka());
	}

	private void LineTo()
	{
		PointF val = bmyz().avka();
		bmza().Fill(val);
		// The point goes to the target before it becomes the current position.
		bmyt(val);
	}

	private void SetPixel()
	{
		PointF val = bmyz().avka();
		Color val2 = bmyz().avkd();
		bmza().Fill(val, val2);
	}

	/// <summary>
	/// Returns a new array one longer, with the current position first; two points become three,
	/// starting at bmyy().
	/// </summary>
	private PointF[] PrependCurrentPosition(PointF[] pt)
	{
		PointF[] array = new PointF[pt.Length + 1];
		array[0] = bmyy();
		pt.CopyTo(array, 1);
		return array;
	}

	private void Polyline(ayd r2_O)
	{
		bmyz().avkc();
		// The compressed flag picks avkf over avke. The current-position flag prepends bmyy() and
		// afterwards moves the current position to the last point. Empty point lists draw nothing.
		PointF[] array = ((!IsCompressed(r2_O)) ? bmyz().avke() : bmyz().avkf());
		if (array.Length >= 1)
		{
			if (UsesCurrentPosition(r2_O))
			{
				array = PrependCurrentPosition(array);
				bmza().Fill(array);
				bmyt(array[array.Length - 1]);
			}
			else
			{
				bmza().Fill(array);
			}
		}
	}

	private void PolyBezier(ayd r2)
	{
		// The bounds go to SetBounds instead of being discarded as in the other poly handlers.
		bmza().SetBounds(bmyz().avkc());
		PointF[] array = ((!IsCompressed(r2)) ? bmyz().avke() : bmyz().avkf());
		if (array.Length >= 1)
		{
			if (UsesCurrentPosition(r2))
			{
				array = PrependCurrentPosition(array);
				bmza().Stroke(array);
				bmyt(array[array.Length - 1]);
			}
			else
			{
				bmza().Stroke(array);
			}
		}
	}

	private void PolyPolyline(ayd r2)
	{
		bmyz().avkc();
		if (IsCompressed(r2))
		{
			bmza().Fill(bmyz().avkh());
		}
		else
		{
			bmza().Fill(bmyz().avkg());
		}
	}

	private void Polygon(ayd r2)
	{
		bmyz().avkc();
		if (IsCompressed(r2))
		{
			bmza().Outline(bmyz().avkf());
		}
		else
		{
			bmza().Outline(bmyz().avke());
		}
	}

	private void PolyPolygon(ayd r2)
	{
		bmyz().avkc();
		if (IsCompressed(r2))
		{
			bmza().Stroke(bmyz().avkh());
		}
		else
		{
			bmza().Stroke(bmyz().avkg());
		}
	}

	/// <summary>
	/// Reads a count, then that many points and that many type values, and walks them: a move sets
	/// the current position, a line draws to the point and updates the position, and a Bezier uses
	/// three points with the current position as its start. A close flag on a line, or on a
	/// Bezier's last point, calls FlushPathFill; any other type throws NotSupportedException.
	/// </summary>
	private void PolyDraw(ayd r2)
	{
		bmyz().avkc();
		int num = bmyz().ReadInt32();
		System.Drawing.PointF[] array;
		if (IsCompressed(r2))
		{
			array = bmyz().avkd(num);
		}
		else
		{
			array = bmyz().avkc(num);
		}
		efj[] array2 = bmyz().avke(num);
		int i = 0;
		do
		{
			// The masks are tested in this order, so a type value that matches several masks takes
			// the first branch.
			if ((array2[i] & efj.MoveTo) == efj.MoveTo)
			{
				bmyt(array[i]);
				i++;
			}
			else if ((array2[i] & efj.LineTo) == efj.LineTo)
			{
				bmza().Fill(array[i]);
				bmyt(array[i]);
				if ((array2[i] & efj.CloseFigure) == efj.CloseFigure)
				{
					bmza().FlushPathFill();
				}
				i++;
			}
			else if ((array2[i] & efj.BezierTo) == efj.BezierTo)
			{
				// Types Move, Bezier, Bezier, Bezier give one curve from point 0 through points 1
				// and 2 to point 3.
				System.Drawing.PointF[] array3 = new System.Drawing.PointF[4];
				array3[0] = bmyy();
				array3[1] = array[i];
				i++;
				array3[2] = array[i];
				i++;
				array3[3] = array[i];
				bmza().Stroke(array3);
				bmyt(array[i]);
				if ((array2[i] & efj.CloseFigure) == efj.CloseFigure)
				{
					bmza().FlushPathFill();
				}
				i++;
			}
			else
			{
				throw new NotSupportedException(StringTable.xjd(-301250387) + array2[i].ToString());
			}
		}
		while (i < num);
	}

	private void DrawArc(ayd r2)
	{
		System.Drawing.RectangleF rectangle = bmyz().avkc();
		System.Drawing.PointF location = bmyz().avka();
		System.Drawing.PointF location2 = bmyz().avka();
		bmza().Fill(rectangle, location, location2);
		if ((r2 & ayd.GdipDrawClipBeginRecordFlags) == ayd.GdipDrawClipBeginRecordFlags)
		{
			bmyt(location2);
		}
	}

	private void DrawEllipse()
	{
		System.Drawing.RectangleF val = bmyz().avkc();
		// Turns a negative width or height positive; X 50 with width -20 becomes X 30 with width
		// 20.
		val = new RectangleF(Math.Min(val.X, val.Right), Math.Min(val.Y, val.Bottom), Math.Abs(val.Width), Math.Abs(val.Height));
		bmza().Outline(val);
	}

	private void DrawChord()
	{
		System.Drawing.RectangleF val = bmyz().avkc();
		System.Drawing.PointF val2 = bmyz().avka();
		System.Drawing.PointF val3 = bmyz().avka();
		bmza().Outline(val, val2, val3);
	}

	private void DrawPie()
	{
		System.Drawing.RectangleF val = bmyz().avkc();
		System.Drawing.PointF val2 = bmyz().avka();
		System.Drawing.PointF val3 = bmyz().avka();
		bmza().Stroke(val, val2, val3);
	}

	/// <summary>
	/// Each object-creating record builds its object, lets it read its own fields from the reader,
	/// and stores it through bmyt; SelectObject and DeleteObject pass on a number they read.
	/// </summary>
	private void CreateBrushIndirect()
	{
		FillFormat4 val = new FillFormat4();
		val.ReadExtended(bmyz());
		bmyt((FormatElement)val);
	}

	private void CreateDibPatternBrush()
	{
		FillFormat4 val = new FillFormat4();
		val.ReadExtendedImage(bmyz());
		bmyt((FormatElement)val);
	}

	/// <summary>
	/// Mono brushes are read exactly like pattern brushes.
	/// </summary>
	private void CreateMonoBrush()
	{
		CreateDibPatternBrush();
	}

	private void CreateFont()
	{
		FontSource val = new FontSource();
		val.bdwc(bmyz());
		bmyt((FormatElement)val);
	}

	private void CreatePen()
	{
		BrushObject val = new BrushObject();
		val.azwd(bmyz());
		bmyt((FormatElement)val);
	}

	private void ExtCreatePen()
	{
		BrushObject val = new BrushObject();
		val.azwe(bmyz());
		bmyt((FormatElement)val);
	}

	private void CreatePalette()
	{
		dhj val = new dhj();
		val.alhv(bmyz());
		bmyt((FormatElement)val);
	}

	private void SelectObject()
	{
		bmyv().byqr(bmyz().ReadUInt32());
	}

	private void DeleteObject()
	{
		bmyt(bmyz().ReadUInt32());
	}

	/// <summary>
	/// After the bounds it reads the vertex count, the mesh count and the mode. All vertices are
	/// read first, then every mesh entry, and each entry renders against the full vertex array;
	/// mode 2 builds TriangleFill entries, and any other mode builds PairedCountRecord entries.
	/// </summary>
	private void GradientFill()
	{
		bmyz().avkc();
		int num = bmyz().ReadInt32();
		int num2 = bmyz().ReadInt32();
		int num3 = bmyz().ReadInt32();
		long remaining = bmyz().BaseStream.Length - bmyz().BaseStream.Position;
		// Rejects negative counts and counts that need more bytes than remain, at 16 per vertex
		// and 8 per mesh entry; 3 vertices and 1 entry need 56 bytes. The products are computed as
		// long, so large counts cannot wrap.
		if (num < 0 || num2 < 0 || (long)num * 16L + (long)num2 * 8L > remaining)
		{
			return;
		}
		jep[] array = new jep[num];
		SegmentRenderer[] array2 = new SegmentRenderer[num2];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = new jep(bmyz());
		}
		for (int j = 0; j < array2.Length; j++)
		{
			if (num3 == 2)
			{
				array2[j] = new TriangleFill(bmyz(), bmza());
			}
			else
			{
				array2[j] = new PairedCountRecord(bmyz(), bmza());
			}
		}
		SegmentRenderer[] array3 = array2;
		foreach (SegmentRenderer obj in array3)
		{
			obj.RenderSegments(array);
		}
	}

	/// <summary>
	/// True for the flag that the *16 record kinds pass in ProcessRecord.
	/// </summary>
	private static bool IsCompressed(ayd comboType)
	{
		return (comboType & ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines) == ayd.GdipDrawPathRecordFlagsIsConvertBezierToLines;
	}

	/// <summary>
	/// True for the flag that the *To record kinds pass in ProcessRecord.
	/// </summary>
	private static bool UsesCurrentPosition(ayd comboType)
	{
		return (comboType & ayd.GdipDrawPathRecordFlagsIsDrawFlat) == ayd.GdipDrawPathRecordFlagsIsDrawFlat;
	}

	private void ProcessComment()
	{
		bmyz().ReadUInt32();
		// The second value selects the comment kind; stepping back 8 bytes lets the EMF+ parser
		// read both values itself.
		fxj val = (fxj)bmyz().ReadUInt32();
		bmyz().BaseStream.Position = bmyz().BaseStream.Position - 8;
		switch (val)
		{
		case fxj.EmfPlus:
		{
			// With ParseEmfPlus off, EMF+ comments are ignored.
			if ((renderFlags & jcd.ParseEmfPlus) != jcd.ParseEmfPlus)
			{
				break;
			}
			emfPlusRenderer.bkyi();
			EmfPlusRecordParser val2 = new EmfPlusRecordParser(bmzd(), (BinaryRecordReader)bmyz(), emfPlusRenderer);
			val2.ReadRecords();
			// A device-context request turns GDI drawing on, until a later EMF+ comment without
			// one turns it off.
			if (val2.IsDcRequested())
			{
				renderFlags |= jcd.RenderGdi;
			}
			else
			{
				renderFlags &= ~jcd.RenderGdi;
			}
			if (val2.IsEndOfFile() || val2.IsDcRequested())
			{
				DrawingElement val3 = new DrawingElement();
				val3.SetTransform(new System.Drawing.Drawing2D.Matrix());
				// The page is wrapped in an element whose transform scales by OffsetX/72 and
				// OffsetY/72, so an offset of 144 gives a factor of 2.
				val3.GetTransform().Scale(emfPlusRenderer.OffsetX() / 72f, emfPlusRenderer.OffsetY() / 72f);
				val3.ahqk((IDrawable2)emfPlusRenderer.EndPage2());
				bmza().AddContainer(val3);
			}
			break;
		}
		}
	}
}
