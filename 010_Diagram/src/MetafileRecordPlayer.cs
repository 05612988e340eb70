/*
 * Plays back EMF drawing records: ProcessRecord switches on each record's type number and calls a
 * handler that reads that record's fields from GetWriter() in their stored order. Handlers change
 * graphics state through GetHeader() and emit shapes, text, images and clipping through
 * GetOptions(), with the base class's Begin/End, MoveTo and GetLocation used around them. The mode
 * field gates playback: bit 1 lets ordinary records through and bit 2 routes comment records to
 * EmfPlusRecordReader, which draws into a private DrawingBuilder. After each such comment, bit 1
 * is set or cleared depending on whether the reader asked for device-context drawing. At end of
 * file or on that request, the private builder's output is moved into the main drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class MetafileRecordPlayer : RecordProcessor
{
	/// <summary>
	/// Bit flags: 1 lets ordinary records play, 2 sends comment records to EmfPlusRecordReader;
	/// ProcessRecord and GdiComment test them separately, so both can be set at once (mode 2
	/// becomes 3 after a device-context request).
	/// </summary>
	private aix mode;
	private GraphicsStateTracker state;
	/// <summary>
	/// Private builder that EmfPlusRecordReader draws into; its content reaches GetOptions().jwk()
	/// only inside GdiComment.
	/// </summary>
	private DrawingBuilder builder;
	internal MetafileRecordPlayer(GraphicsStateTracker state, DrawingBuilder builder) : base(state, builder)
	{
		// When both checks on the source pass, playback starts in mode 2, where only comment
		// records are handled until the reader requests device-context drawing; otherwise mode 1
		// plays every listed record.
		bool emfPlus = state.GetSource().rmj() && state.GetSource().rmv();
		this.mode = (aix)(emfPlus ? 2 : 1);
		this.state = state;
		// The builder argument is handed to the base class only; this new builder is separate and
		// starts empty.
		this.builder = new DrawingBuilder(this.state);
	}
	protected override void ProcessRecord(MetafileRecord record)
	{
		// A record passes when mode bit 1 is set or it is type 70; with bit 1 clear, drawing
		// records are dropped without being read.
		bool flag = (int)(this.mode & (aix)1) == 1;
		if (!flag)
		{
			flag = (int)record.gnu() == 70;
			if (!flag)
			{
				return;
			}
		}
		// Types not listed here are ignored. The w argument carries two bits read by Is16Bit (1,
		// points stored as 16-bit pairs) and UpdatesPosition (4, drawing starts at and moves the
		// current position), so for example 88 passes 5 for both.
		switch ((int)record.gnu())
		{
		case 2:
			this.PolyBezier((w)0);
			break;
		case 3:
			this.Polygon((w)0);
			break;
		case 4:
			this.Polyline((w)0);
			break;
		case 5:
			this.PolyBezier((w)4);
			break;
		case 6:
			this.Polyline((w)4);
			break;
		case 7:
			this.PolyPolyline((w)0);
			break;
		case 8:
			this.PolyPolygon((w)0);
			break;
		case 9:
			this.SetWindowExtent();
			break;
		case 10:
			this.SetWindowOrigin();
			break;
		case 11:
			this.SetViewportExtent();
			break;
		case 12:
			this.SetViewportOrigin();
			break;
		case 13:
			this.SetBrushOrigin();
			break;
		case 15:
			this.SetPixel();
			break;
		case 17:
			this.SetMapMode();
			break;
		case 18:
			this.SetBackgroundMode();
			break;
		case 19:
			this.SetPolyFillMode();
			break;
		case 20:
			this.SetRop2();
			break;
		case 21:
			this.SetStretchBltMode();
			break;
		case 22:
			this.SetTextAlign();
			break;
		case 24:
			this.SetTextColor();
			break;
		case 25:
			this.SetBackgroundColor();
			break;
		case 27:
			this.MoveToEx();
			break;
		case 30:
			this.IntersectClipRect();
			break;
		case 31:
			this.ScaleViewportExtent();
			break;
		case 32:
			this.ScaleWindowExtent();
			break;
		case 33:
			this.SaveDc();
			break;
		case 34:
			this.RestoreDc();
			break;
		case 35:
			this.SetWorldTransform();
			break;
		case 36:
			this.ModifyWorldTransform();
			break;
		case 37:
			this.SelectObject();
			break;
		case 38:
			this.CreatePen();
			break;
		case 39:
			this.CreateBrushIndirect();
			break;
		case 40:
			this.DeleteObject();
			break;
		case 42:
			this.Ellipse();
			break;
		case 43:
			this.DrawRectangle();
			break;
		case 44:
			this.DrawRoundRectangle();
			break;
		case 45:
			this.Arc((w)0);
			break;
		case 46:
			this.Chord();
			break;
		case 47:
			this.Pie();
			break;
		case 49:
			this.CreatePalette();
			break;
		case 54:
			this.LineTo();
			break;
		case 55:
			this.Arc((w)4);
			break;
		case 56:
			this.PolyDraw((w)0);
			break;
		case 57:
			this.SetArcDirection();
			break;
		case 58:
			this.SetMiterLimit();
			break;
		case 59:
			this.BeginPath();
			break;
		case 60:
			this.EndPath();
			break;
		case 61:
			this.CloseFigure();
			break;
		case 62:
			this.FillPath();
			break;
		case 63:
			this.StrokeAndFillPath();
			break;
		case 64:
			this.StrokePath();
			break;
		case 67:
			this.SelectClipPath();
			break;
		case 70:
			this.GdiComment();
			break;
		case 75:
			this.ExtSelectClipRegion();
			break;
		case 76:
			this.BitBlt();
			break;
		case 77:
			this.StretchBlt(false);
			break;
		case 81:
			this.StretchDibits();
			break;
		case 82:
			this.ExtCreateFont();
			break;
		case 83:
			this.ExtTextOutA();
			break;
		case 84:
			this.ExtTextOutW(false);
			break;
		case 85:
			this.PolyBezier((w)1);
			break;
		case 86:
			this.Polygon((w)1);
			break;
		case 87:
			this.Polyline((w)1);
			break;
		case 88:
			this.PolyBezier((w)5);
			break;
		case 89:
			this.Polyline((w)5);
			break;
		case 90:
			this.PolyPolyline((w)1);
			break;
		case 91:
			this.PolyPolygon((w)1);
			break;
		case 92:
			this.PolyDraw((w)1);
			break;
		case 93:
			this.CreateMonoBrush();
			break;
		case 94:
			this.CreateDibPatternBrush();
			break;
		case 95:
			this.ExtCreatePen();
			break;
		case 96:
			this.PolyTextOutA();
			break;
		case 97:
			this.PolyTextOutW();
			break;
		case 98:
			this.SetIcmMode();
			break;
		case 114:
			this.AlphaBlend();
			break;
		case 118:
			this.GradientFill();
			break;
		}
	}
	/// <summary>
	/// The value is read only to consume the field; no miter limit is applied.
	/// </summary>
	private void SetMiterLimit()
	{
		this.GetWriter().ReadSingle();
	}
	private void StretchDibits()
	{
		// Bitmap offsets in the record count from its start, which lies 8 bytes before the current
		// position because the type and size fields are already consumed.
		long recordStart = this.GetWriter().BaseStream.Position - 8L;
		// Bounds are read and discarded; the drawing uses the explicit destination fields below.
		this.GetWriter().ReadRectangleF();
		int xDest = this.GetWriter().ReadInt32();
		int yDest = this.GetWriter().ReadInt32();
		int xSrc = this.GetWriter().ReadInt32();
		int ySrc = this.GetWriter().ReadInt32();
		int cxSrc = this.GetWriter().ReadInt32();
		int cySrc = this.GetWriter().ReadInt32();
		int offBmi = this.GetWriter().ReadInt32();
		int cbBmi = this.GetWriter().ReadInt32();
		int offBits = this.GetWriter().ReadInt32();
		int cbBits = this.GetWriter().ReadInt32();
		// Two fields between the bits size and the destination size are skipped.
		this.GetWriter().ReadInt32();
		this.GetWriter().ReadInt32();
		int cxDest = this.GetWriter().ReadInt32();
		int cyDest = this.GetWriter().ReadInt32();
		RectangleF destBounds = new RectangleF((float)xDest, (float)yDest, (float)cxDest, (float)cyDest);
		// With no pixel bits, only the destination rectangle is passed on, with no image.
		bool flag = cbBits == 0;
		if (flag)
		{
			this.GetOptions().__nb40dace6fb0da0c857fd29e0(destBounds);
			return;
		}
		// Header and bits are fetched at absolute positions; for a record starting at 1000 with
		// offBmi 80, the header is read from 1080.
		byte[] array = ImageFormatDetector.ExtractWmfRegion(this.GetWriter(), recordStart + (long)offBmi, (long)cbBmi, recordStart + (long)offBits, (long)cbBits);
		RectangleF sourceBounds = new RectangleF((float)xSrc, (float)ySrc, (float)cxSrc, (float)cySrc);
		this.GetOptions().__na4f9756846235d90c5d9c177(sourceBounds, destBounds, array);
	}
	private void StretchBlt(bool bitBlt)
	{
		long recordStart = this.GetWriter().BaseStream.Position - 8L;
		this.GetWriter().ReadRectangleF();
		int xDest = this.GetWriter().ReadInt32();
		int yDest = this.GetWriter().ReadInt32();
		int cxDest = this.GetWriter().ReadInt32();
		int cyDest = this.GetWriter().ReadInt32();
		uint rasterOperation = this.GetWriter().ReadUInt32();
		int x = this.GetWriter().ReadInt32();
		int y = this.GetWriter().ReadInt32();
		Matrix baseMatrix = this.GetWriter().ReadMatrix();
		Color fillColor = this.GetWriter().ReadColorRgb();
		this.GetWriter().ReadUInt32();
		uint offBmi = this.GetWriter().ReadUInt32();
		uint cbBmi = this.GetWriter().ReadUInt32();
		uint offBits = this.GetWriter().ReadUInt32();
		uint cbBits = this.GetWriter().ReadUInt32();
		RectangleF defaultBounds = new RectangleF((float)xDest, (float)yDest, (float)cxDest, (float)cyDest);
		bool flag = cbBits == 0u;
		if (flag)
		{
			// Without bits, only the two raster operations 13369376 and 15728673 emit the
			// rectangle; any other operation produces nothing.
			bool flag2 = (int)rasterOperation == 13369376 || (int)rasterOperation == 15728673;
			if (flag2)
			{
				this.GetOptions().__nb40dace6fb0da0c857fd29e0(defaultBounds);
			}
		}
		else
		{
			// BitBlt has no source size fields, so the destination size stands in; StretchBlt
			// reads two more integers following the bitmap fields.
			int cxSrc = bitBlt ? cxDest : this.GetWriter().ReadInt32();
			int cySrc = bitBlt ? cyDest : this.GetWriter().ReadInt32();
			byte[] bytes = ImageFormatDetector.ExtractWmfRegion(this.GetWriter(), recordStart + (long)offBmi, (long)cbBmi, recordStart + (long)offBits, (long)cbBits);
			// destBounds is built from the source origin x, y and the source size, while the
			// destination rectangle goes along as defaultBounds.
			RectangleF destBounds = new RectangleF((float)x, (float)y, (float)cxSrc, (float)cySrc);
			this.GetOptions().jwj(destBounds, defaultBounds, baseMatrix, fillColor, (RasterOperation)rasterOperation, bytes);
		}
	}
	private void BitBlt()
	{
		// BitBlt shares StretchBlt's layout up to the bitmap fields but has no trailing source
		// size; the destination size is used instead.
		this.StretchBlt(true);
	}
	private void AlphaBlend()
	{
		long recordStart = this.GetWriter().BaseStream.Position - 8L;
		this.GetWriter().ReadRectangleF();
		int xDest = this.GetWriter().ReadInt32();
		int yDest = this.GetWriter().ReadInt32();
		int cxDest = this.GetWriter().ReadInt32();
		int cyDest = this.GetWriter().ReadInt32();
		// The first three bytes of the blend settings are skipped; the fourth is the alpha format.
		this.GetWriter().ReadByte();
		this.GetWriter().ReadByte();
		this.GetWriter().ReadByte();
		int alphaFormat = this.GetWriter().ReadByte();
		int xSrc = this.GetWriter().ReadInt32();
		int ySrc = this.GetWriter().ReadInt32();
		this.GetWriter().ReadMatrix();
		this.GetWriter().ReadColorRgb();
		this.GetWriter().ReadUInt32();
		uint offBmi = this.GetWriter().ReadUInt32();
		uint cbBmi = this.GetWriter().ReadUInt32();
		uint offBits = this.GetWriter().ReadUInt32();
		uint cbBits = this.GetWriter().ReadUInt32();
		RectangleF defaultBounds = new RectangleF((float)xDest, (float)yDest, (float)cxDest, (float)cyDest);
		bool flag = cbBits == 0u;
		if (flag)
		{
			this.GetOptions().__nb40dace6fb0da0c857fd29e0(defaultBounds);
		}
		else
		{
			int cxSrc = this.GetWriter().ReadInt32();
			int cySrc = this.GetWriter().ReadInt32();
			byte[] dest = ImageFormatDetector.ExtractWmfRegion(this.GetWriter(), recordStart + (long)offBmi, (long)cbBmi, recordStart + (long)offBits, (long)cbBits);
			// With alpha format 1, the last cbBits bytes of the extracted image are treated as
			// 32-bit pixels carrying their own alpha and redrawn; the length check keeps the copy
			// from starting before the array.
			flag = alphaFormat == 1 && cbBits <= (uint)dest.Length;
			if (flag)
			{
				byte[] pixels = new byte[(int)cbBits];
				int start = dest.Length - (int)cbBits;
				for (int i = start; i < dest.Length; i++)
				{
					pixels[i - start] = dest[i];
				}
				using (Bitmap image = (Bitmap)Image.FromStream(new MemoryStream(dest)))
				{
					// The image is rebuilt only if the pixels cover width × height × 4 bytes,
					// computed in long so large sizes cannot overflow; a 10 by 10 image needs 400
					// bytes. Otherwise dest is passed on as extracted.
					bool flag2 = (long)image.Width * (long)image.Height * 4L <= (long)pixels.Length;
					if (flag2)
					{
						using (Bitmap bitmap = new Bitmap(image.Width, image.Height))
						{
							int width = bitmap.Width;
							int height = bitmap.Height;
							int offset = 0;
							// Rows are filled from the bottom row up, and each pixel is taken as
							// blue, green, red, alpha in that order.
							for (int j = height - 1; j >= 0; j--)
							{
								for (int k = 0; k < width; k++)
								{
									int blue = (int)pixels[offset++];
									int green = (int)pixels[offset++];
									int red = (int)pixels[offset++];
									int alpha = (int)pixels[offset++];
									bitmap.SetPixel(k, j, Color.FromArgb(alpha, red, green, blue));
								}
							}
							// Saving as PNG keeps the alpha channel; the PNG bytes replace dest.
							MemoryStream memoryStream = new MemoryStream();
							bitmap.Save(memoryStream, ImageFormat.Png);
							dest = memoryStream.ToArray();
						}
					}
				}
			}
			// As in StretchBlt, the first rectangle holds the source origin and size and the
			// second the destination.
			RectangleF destBounds = new RectangleF((float)xSrc, (float)ySrc, (float)cxSrc, (float)cySrc);
			this.GetOptions().__na4f9756846235d90c5d9c177(destBounds, defaultBounds, dest);
		}
	}
	private void SetStretchBltMode()
	{
		this.GetHeader().ote((g)this.GetWriter().ReadInt32());
	}
	private void ModifyWorldTransform()
	{
		Matrix t = this.GetWriter().ReadMatrix();
		ccu type = (ccu)this.GetWriter().ReadInt32();
		this.GetHeader().ote(t, type);
		this.GetOptions().jwr();
	}
	private void SetWorldTransform()
	{
		Matrix transform = this.GetWriter().ReadMatrix();
		this.GetHeader().ote(transform);
		this.GetOptions().jwr();
	}
	private void BeginPath()
	{
		this.GetOptions().jwp();
	}
	private void EndPath()
	{
		this.GetOptions().jwq();
	}
	private void CloseFigure()
	{
		this.GetOptions().jwn();
	}
	private void FillPath()
	{
		this.GetOptions().jws();
	}
	private void StrokePath()
	{
		this.GetOptions().jwt();
	}
	private void StrokeAndFillPath()
	{
		this.GetOptions().jwu();
	}
	private void SetIcmMode()
	{
		this.GetHeader().ote((cuk)this.GetWriter().ReadInt32());
	}
	private void ExtSelectClipRegion()
	{
		// The first field is skipped; only a mode equal to boo.OutlineFont has an effect,
		// selecting ctz.Outline, and every other mode leaves clipping unchanged.
		this.GetWriter().ReadInt32();
		int value = this.GetWriter().ReadInt32();
		boo regionMode = (boo)value;
		bool flag = regionMode != boo.OutlineFont;
		if (!flag)
		{
			this.GetOptions().jwj(ctz.Outline);
		}
	}
	private void IntersectClipRect()
	{
		// The rectangle's two corners are mapped through the header's oui() matrix and a rectangle
		// is rebuilt from them; with a matrix scaling by 2, (10,20,30,40) becomes (20,40,60,80).
		RectangleF rectangleF = this.GetWriter().ReadRectangleF();
		PointF[] array = new PointF[2];
		array[0] = rectangleF.Location;
		array[1] = rectangleF.Location;
		array[1].X += rectangleF.Width;
		array[1].Y += rectangleF.Height;
		this.GetHeader().oui().TransformPoints(array);
		RectangleF arcBounds = new RectangleF(array[0], new SizeF(array[1].X - array[0].X, array[1].Y - array[0].Y));
		this.GetOptions().__n9f31aa035840ef42b9b955b9(arcBounds);
	}
	private void SelectClipPath()
	{
		int value = this.GetWriter().ReadInt32();
		this.GetOptions().jwj((ctz)value);
	}
	/// <summary>
	/// SaveDc and RestoreDc mirror each other: jwv then Begin on save, End then jwy on restore.
	/// </summary>
	private void SaveDc()
	{
		this.GetOptions().jwv();
		this.Begin();
	}
	private void RestoreDc()
	{
		this.End();
		this.GetOptions().jwy();
	}
	/// <summary>
	/// Map mode and every window or viewport change call ouf() after storing the new value.
	/// </summary>
	private void SetMapMode()
	{
		this.GetHeader().ote((CharsetKind)this.GetWriter().ReadInt32());
		this.GetHeader().ouf();
	}
	private void SetArcDirection()
	{
		// The direction is consumed and not applied.
		this.GetWriter().ReadInt32();
	}
	private void SetPolyFillMode()
	{
		this.GetHeader().ote((FillMode2)((int)this.GetWriter().ReadUInt32()));
	}
	private void SetWindowOrigin()
	{
		this.GetHeader().ote(this.GetWriter().ReadPointF());
		this.GetHeader().ouf();
	}
	private void SetWindowExtent()
	{
		SizeF sizeF = this.GetWriter().ReadSizeF();
		this.GetHeader().ote(sizeF);
		this.GetHeader().ouf();
	}
	/// <summary>
	/// Scales an extent by two fractions read from the record and throws when either denominator is
	/// zero; 100 by 50 with x 3/2 and y 1/5 gives 150 by 10.
	/// </summary>
	private SizeF ScaleExtent(SizeF extent)
	{
		int xNumerator = this.GetWriter().ReadInt32();
		int xDenominator = this.GetWriter().ReadInt32();
		int yNumerator = this.GetWriter().ReadInt32();
		int yDenominator = this.GetWriter().ReadInt32();
		bool flag = xDenominator == 0 || yDenominator == 0;
		if (flag)
		{
			throw new Exception(StringTable.GetString2(-231350359));
		}
		// The fields are stored as x numerator, x denominator, y numerator, y denominator.
		return new SizeF(extent.Width * (float)xNumerator / (float)xDenominator, extent.Height * (float)yNumerator / (float)yDenominator);
	}
	private void ScaleWindowExtent()
	{
		// The scaled size is applied as a scale factor on the oue() matrix, new size over old,
		// rather than stored as the window extent; a width growing from 100 to 150 scales x by
		// 1.5.
		SizeF sizeF = this.ScaleExtent(this.GetHeader().otl().Size);
		this.GetHeader().oue().Scale(sizeF.Width / this.GetHeader().otl().Size.Width, sizeF.Height / this.GetHeader().otl().Size.Height);
	}
	private void SetBrushOrigin()
	{
		// The brush origin is consumed and not used.
		this.GetWriter().ReadPointF();
	}
	private void SetViewportOrigin()
	{
		// Viewport origin and extent go to the base class through BeginAt and ResizeTo; the extent
		// is also stored on the header with otf.
		this.BeginAt(this.GetWriter().ReadPointF());
		this.GetHeader().ouf();
	}
	private void SetViewportExtent()
	{
		SizeF sizeF = this.GetWriter().ReadSizeF();
		this.ResizeTo(sizeF);
		this.GetHeader().otf(sizeF);
		this.GetHeader().ouf();
	}
	private void ScaleViewportExtent()
	{
		// Unlike ScaleWindowExtent, the scaled size starts from the base class's current bounds
		// and replaces them through ResizeTo.
		this.ResizeTo(this.ScaleExtent(this.GetBounds().Size));
		this.GetHeader().ouf();
	}
	private void SetTextAlign()
	{
		this.GetHeader().ote((AimKind)((int)this.GetWriter().ReadUInt32()));
	}
	private void SetTextColor()
	{
		this.GetHeader().otf(this.GetWriter().ReadColorRgb());
	}
	private void SetBackgroundMode()
	{
		this.GetHeader().ote((EnumKind)this.GetWriter().ReadInt32());
	}
	private void SetBackgroundColor()
	{
		this.GetHeader().ote(this.GetWriter().ReadColorRgb());
	}
	private void SetRop2()
	{
		this.GetHeader().ote((al)this.GetWriter().ReadInt32());
	}
	private void ExtTextOutA()
	{
		// ANSI text shares the wide-text path; the flag makes DrawExtText read one byte per
		// character with the system default encoding.
		this.ExtTextOutW(true);
	}
	/// <summary>
	/// Reads one entry of a PolyTextOut record; the string offset and spacing offset are consumed
	/// but not used, so the string is taken to follow directly, and an entry with no characters
	/// draws nothing.
	/// </summary>
	private void ReadPolyTextEntry()
	{
		PointF reference = this.GetWriter().ReadPointF();
		int charCount = this.GetWriter().ReadInt32();
		this.GetWriter().ReadInt32();
		int options = this.GetWriter().ReadInt32();
		this.GetWriter().ReadRectangleF();
		bool flag = options == 2;
		if (flag)
		{
			using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, (int)this.GetHeader().otm().R, (int)this.GetHeader().otm().G, (int)this.GetHeader().otm().B)))
			{
			}
		}
		this.GetWriter().ReadInt32();
		string str = this.GetWriter().ReadUnicodeString(charCount);
		bool flag2 = charCount == 0;
		if (!flag2)
		{
			this.GetOptions().__nb40dace6fb0da0c857fd29e0(reference, str);
		}
	}
	/// <summary>
	/// position tracks the byte offset from the record's start so it can be compared with dxOffset;
	/// ExtTextOutW passes 36 (8 header bytes, 16 bounds bytes, three 4-byte fields).
	/// </summary>
	private void DrawExtText(int offset, bool ansi)
	{
		int position = offset;
		PointF reference = this.GetWriter().ReadPointF();
		position += 8;
		int charCount = this.GetWriter().ReadInt32();
		position += 4;
		this.GetWriter().ReadInt32();
		position += 4;
		int options = this.GetWriter().ReadInt32();
		position += 4;
		this.GetWriter().ReadRectangleF();
		position += 16;
		bool flag = options == 2;
		if (flag)
		{
			using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, (int)this.GetHeader().otm().R, (int)this.GetHeader().otm().G, (int)this.GetHeader().otm().B)))
			{
			}
		}
		// After this field, position is 76; five Unicode characters bring it to 86, so a dxOffset
		// of 88 skips 2 bytes before reading five spacing values.
		int dxOffset = this.GetWriter().ReadInt32();
		position += 4;
		string str;
		// When the current font's name equals a fixed string, Unicode text is read with the
		// sanitizing reader instead.
		bool flag2 = this.GetHeader().otk().yep() == StringTable.GetString2(-231460685);
		if (ansi)
		{
			str = System.Text.Encoding.Default.GetString(this.GetWriter().ReadBytes(charCount));
		}
		else if (flag2)
		{
			str = this.GetWriter().ReadUnicodeStringSanitized(charCount);
		}
		else
		{
			str = this.GetWriter().ReadUnicodeString(charCount);
		}
		position += ansi ? charCount : charCount * 2;
		bool flag3 = charCount == 0;
		if (!flag3)
		{
			try
			{
				// Spacing is skipped when its offset points before the end of the string or when
				// options has any bit of 8320 set; otherwise an array of charCount values is
				// stored and filled through oul().
				bool flag4 = dxOffset < position || (int)(options & 8320) != 0;
				if (!flag4)
				{
					this.GetWriter().ReadBytes(dxOffset - position);
					this.GetHeader().ote(new uint[charCount]);
					for (int i = 0; i < charCount; i++)
					{
						uint value = this.GetWriter().ReadUInt32();
						this.GetHeader().oul()[i] = value;
					}
				}
			}
			catch
			{
				// Any failure while reading spacing clears the array, so the text is still drawn
				// without spacing.
				this.GetHeader().ote((uint[])null);
			}
			this.GetOptions().__nb40dace6fb0da0c857fd29e0(reference, str);
		}
	}
	private void ExtTextOutW(bool ansi)
	{
		int offset = 8;
		this.GetWriter().ReadRectangleF();
		offset += 16;
		int graphicsMode = this.GetWriter().ReadInt32();
		offset += 4;
		float xScale = this.GetWriter().ReadSingle();
		offset += 4;
		float yScale = this.GetWriter().ReadSingle();
		offset += 4;
		// Begin and End bracket the scale settings and the text drawing.
		this.Begin();
		bool flag = graphicsMode == 1;
		if (flag)
		{
			// In graphics mode 1 the record's x and y scales are stored, with 0 treated as 1.
			this.GetHeader().ote(xScale == 0f ? 1f : xScale);
			this.GetHeader().otf(yScale == 0f ? 1f : yScale);
		}
		this.DrawExtText(offset, ansi);
		this.End();
	}
	private void PolyTextOutW()
	{
		// Both variants read entries through ReadPolyTextEntry, which reads the text as Unicode.
		this.PolyTextOutA();
	}
	private void PolyTextOutA()
	{
		this.GetWriter().ReadRectangleF();
		this.GetWriter().ReadInt32();
		this.GetWriter().ReadSingle();
		this.GetWriter().ReadSingle();
		// Each of the count entries is read and drawn in turn.
		int count = this.GetWriter().ReadInt32();
		for (int i = 0; i < count; i++)
		{
			this.ReadPolyTextEntry();
		}
	}
	private void DrawRectangle()
	{
		RectangleF destBounds = this.GetWriter().ReadRectangleF();
		this.GetOptions().__na4f9756846235d90c5d9c177(destBounds);
	}
	private void DrawRoundRectangle()
	{
		RectangleF destBounds = this.GetWriter().ReadRectangleF();
		SizeF size = this.GetWriter().ReadSizeF();
		this.GetOptions().__na4f9756846235d90c5d9c177(destBounds, size);
	}
	private void MoveToEx()
	{
		this.GetOptions().jwo();
		this.MoveTo(this.GetWriter().ReadPointF());
	}
	private void LineTo()
	{
		PointF pointF = this.GetWriter().ReadPointF();
		this.GetOptions().__na4f9756846235d90c5d9c177(pointF);
		this.MoveTo(pointF);
	}
	private void SetPixel()
	{
		PointF point = this.GetWriter().ReadPointF();
		Color color = this.GetWriter().ReadColorRgb();
		this.GetOptions().__na4f9756846235d90c5d9c177(point, color);
	}
	/// <summary>
	/// Records that update the position start at the current position: with location (1,1) and
	/// points (5,5),(9,9) the result is (1,1),(5,5),(9,9), and callers then move to (9,9).
	/// </summary>
	private PointF[] PrependCurrentPosition(PointF[] points)
	{
		PointF[] array = new PointF[points.Length + 1];
		array[0] = this.GetLocation();
		points.CopyTo(array, 1);
		return array;
	}
	private void Polyline(w flags)
	{
		this.GetWriter().ReadRectangleF();
		PointF[] array;
		bool flag = MetafileRecordPlayer.Is16Bit(flags);
		if (flag)
		{
			array = this.GetWriter().ReadPrefixedInt16PointFArray();
		}
		else
		{
			array = this.GetWriter().ReadPointFArray();
		}
		// An empty point list draws nothing and leaves the current position as it was.
		bool flag2 = array.Length < 1;
		if (!flag2)
		{
			bool flag3 = MetafileRecordPlayer.UpdatesPosition(flags);
			if (flag3)
			{
				array = this.PrependCurrentPosition(array);
				this.GetOptions().__na4f9756846235d90c5d9c177(array);
				this.MoveTo(array[array.Length - 1]);
			}
			else
			{
				this.GetOptions().__na4f9756846235d90c5d9c177(array);
			}
		}
	}
	private void PolyBezier(w flags)
	{
		// The bounds are passed to jwm before the curve points, whereas Polyline discards them.
		this.GetOptions().jwm(this.GetWriter().ReadRectangleF());
		PointF[] array;
		bool flag = MetafileRecordPlayer.Is16Bit(flags);
		if (flag)
		{
			array = this.GetWriter().ReadPrefixedInt16PointFArray();
		}
		else
		{
			array = this.GetWriter().ReadPointFArray();
		}
		bool flag2 = array.Length < 1;
		if (!flag2)
		{
			bool flag3 = MetafileRecordPlayer.UpdatesPosition(flags);
			if (flag3)
			{
				array = this.PrependCurrentPosition(array);
				this.GetOptions().__nb40dace6fb0da0c857fd29e0(array);
				this.MoveTo(array[array.Length - 1]);
			}
			else
			{
				this.GetOptions().__nb40dace6fb0da0c857fd29e0(array);
			}
		}
	}
	private void PolyPolyline(w flags)
	{
		this.GetWriter().ReadRectangleF();
		bool flag = MetafileRecordPlayer.Is16Bit(flags);
		if (flag)
		{
			this.GetOptions().__na4f9756846235d90c5d9c177(this.GetWriter().ReadInt16PointFJaggedArray());
		}
		else
		{
			this.GetOptions().__na4f9756846235d90c5d9c177(this.GetWriter().ReadPointFJaggedArray());
		}
	}
	private void Polygon(w flags)
	{
		this.GetWriter().ReadRectangleF();
		bool flag = MetafileRecordPlayer.Is16Bit(flags);
		if (flag)
		{
			// Polygons are passed on without the empty-array check used for polylines and curves.
			this.GetOptions().__ne3d65369a66fa2b3c2e52e8e(this.GetWriter().ReadPrefixedInt16PointFArray());
		}
		else
		{
			this.GetOptions().__ne3d65369a66fa2b3c2e52e8e(this.GetWriter().ReadPointFArray());
		}
	}
	private void PolyPolygon(w flags)
	{
		this.GetWriter().ReadRectangleF();
		bool flag = MetafileRecordPlayer.Is16Bit(flags);
		if (flag)
		{
			this.GetOptions().__nb40dace6fb0da0c857fd29e0(this.GetWriter().ReadInt16PointFJaggedArray());
		}
		else
		{
			this.GetOptions().__nb40dace6fb0da0c857fd29e0(this.GetWriter().ReadPointFJaggedArray());
		}
	}
	/// <summary>
	/// Walks the point list by type bytes: bits 6 together mark a move, bit 2 a line, bit 4 a
	/// three-point Bézier from the current position, and bit 1 on a line or Bézier end stops the
	/// walk for the whole record.
	/// </summary>
	private void PolyDraw(w flags)
	{
		this.GetWriter().ReadRectangleF();
		int count = this.GetWriter().ReadInt32();
		PointF[] array;
		if (MetafileRecordPlayer.Is16Bit(flags))
		{
			array = this.GetWriter().ReadInt16PointFArrayOfCount(count);
		}
		else
		{
			array = this.GetWriter().ReadPointFArrayOfCount(count);
		}
		ElementKind[] kinds = this.GetWriter().ReadByteEnumArray(count);
		// The walk stops at the shortest of the count and the two arrays.
		int total = Math.Min(count, Math.Min(array.Length, kinds.Length));
		int index = 0;
		while (index < total)
		{
			int first = index;
			// A move type contains both other bits, so it is tested first; types 6,2,2 move to
			// point 0 and draw lines to points 1 and 2.
			bool flag = (kinds[index] & (ElementKind)6) == (ElementKind)6;
			if (flag)
			{
				this.MoveTo(array[index]);
				index++;
				if (index >= total)
				{
					return;
				}
			}
			bool flag2 = (kinds[index] & (ElementKind)2) == (ElementKind)2;
			if (flag2)
			{
				this.GetOptions().__na4f9756846235d90c5d9c177(array[index]);
				this.MoveTo(array[index]);
				bool flag3 = (kinds[index] & (ElementKind)1) == (ElementKind)1;
				if (flag3)
				{
					break;
				}
				index++;
				if (index >= total)
				{
					return;
				}
			}
			bool flag4 = (kinds[index] & (ElementKind)4) == (ElementKind)4;
			if (flag4)
			{
				// A Bézier needs this point and two more; with too few left, the rest of the
				// record is dropped.
				if (index + 2 >= total)
				{
					return;
				}
				PointF[] bezier = new PointF[4];
				bezier[0] = this.GetLocation();
				bezier[1] = array[index];
				bezier[2] = array[++index];
				bezier[3] = array[++index];
				this.GetOptions().__nb40dace6fb0da0c857fd29e0(bezier);
				this.MoveTo(array[index]);
				bool flag5 = (kinds[index] & (ElementKind)1) == (ElementKind)1;
				if (flag5)
				{
					break;
				}
				index++;
			}
			// If no type bit matched, nothing was consumed and the loop would repeat forever, so
			// the walk ends.
			bool flag6 = index == first;
			if (flag6)
			{
				return;
			}
		}
	}
	private void Arc(w flags)
	{
		RectangleF destBounds = this.GetWriter().ReadRectangleF();
		PointF pointF = this.GetWriter().ReadPointF();
		PointF pointF2 = this.GetWriter().ReadPointF();
		this.GetOptions().__na4f9756846235d90c5d9c177(destBounds, pointF, pointF2);
		// The arc-to variant (flag 4) leaves the current position at the second radial point.
		bool flag = (int)(flags & (w)4) == 4;
		if (flag)
		{
			this.MoveTo(pointF2);
		}
	}
	private void Ellipse()
	{
		RectangleF rect = this.GetWriter().ReadRectangleF();
		// A negative width or height is made positive while X and Y stay: (10,10,-20,30) becomes
		// (10,10,20,30).
		rect = new RectangleF(rect.X, rect.Y, Math.Abs(rect.Width), Math.Abs(rect.Height));
		this.GetOptions().__ne3d65369a66fa2b3c2e52e8e(rect);
	}
	private void Chord()
	{
		RectangleF rect = this.GetWriter().ReadRectangleF();
		PointF pointF = this.GetWriter().ReadPointF();
		PointF pointF2 = this.GetWriter().ReadPointF();
		this.GetOptions().__ne3d65369a66fa2b3c2e52e8e(rect, pointF, pointF2);
	}
	private void Pie()
	{
		RectangleF arcBounds = this.GetWriter().ReadRectangleF();
		PointF pointF = this.GetWriter().ReadPointF();
		PointF pointF2 = this.GetWriter().ReadPointF();
		this.GetOptions().__nb40dace6fb0da0c857fd29e0(arcBounds, pointF, pointF2);
	}
	private void CreateBrushIndirect()
	{
		// Brushes, fonts, pens and palettes are each built from the record and handed to ApplyPen.
		FillStyle fillStyle = new FillStyle();
		fillStyle.Load(this.GetWriter());
		this.ApplyPen(fillStyle);
	}
	private void CreateDibPatternBrush()
	{
		FillStyle fillStyle = new FillStyle();
		fillStyle.LoadImage(this.GetWriter());
		this.ApplyPen(fillStyle);
	}
	private void CreateMonoBrush()
	{
		// Monochrome pattern brushes are read with the same image-brush loader.
		this.CreateDibPatternBrush();
	}
	private void ExtCreateFont()
	{
		FontRecord3 font = new FontRecord3();
		font.ReadFontRecordAlt(this.GetWriter());
		this.ApplyPen(font);
	}
	private void CreatePen()
	{
		BlankObject pen = new BlankObject();
		pen.nxj(this.GetWriter());
		this.ApplyPen(pen);
	}
	private void ExtCreatePen()
	{
		BlankObject pen = new BlankObject();
		pen.nxk(this.GetWriter());
		this.ApplyPen(pen);
	}
	private void CreatePalette()
	{
		PaletteRecord2 palette = new PaletteRecord2();
		palette.ReadRecord(this.GetWriter());
		this.ApplyPen(palette);
	}
	private void SelectObject()
	{
		// Selection stores the handle on the header; deletion passes it to ApplyColor.
		this.GetHeader().ote(this.GetWriter().ReadUInt32());
	}
	private void DeleteObject()
	{
		this.ApplyColor(this.GetWriter().ReadUInt32());
	}
	private void GradientFill()
	{
		this.GetWriter().ReadRectangleF();
		int vertexCount = this.GetWriter().ReadInt32();
		int shapeCount = this.GetWriter().ReadInt32();
		int fillMode = this.GetWriter().ReadInt32();
		// Counts are checked against the bytes left before any array is allocated, 16 per vertex
		// and 8 per shape; 3 vertices and 1 shape need 56 bytes, and a shortfall or negative count
		// throws EndOfStreamException.
		long remaining = this.GetWriter().BaseStream.Length - this.GetWriter().BaseStream.Position;
		if (vertexCount < 0 || shapeCount < 0 || (long)vertexCount * 16L + (long)shapeCount * 8L > remaining)
		{
			throw new EndOfStreamException();
		}
		ColorEntry2[] vertices = new ColorEntry2[vertexCount];
		ShapeHandler[] shapes = new ShapeHandler[shapeCount];
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i] = new ColorEntry2(this.GetWriter());
		}
		for (int j = 0; j < shapes.Length; j++)
		{
			// Fill mode 2 reads TriangleRecord shapes; any other mode reads OffsetRecord shapes.
			bool flag = fillMode == 2;
			if (flag)
			{
				shapes[j] = new TriangleRecord(this.GetWriter(), this.GetOptions());
			}
			else
			{
				shapes[j] = new OffsetRecord(this.GetWriter(), this.GetOptions());
			}
		}
		// Every shape is read before any is processed, and each receives the full vertex array.
		foreach (ShapeHandler shape in shapes)
		{
			shape.Process(vertices);
		}
	}
	private static bool Is16Bit(w flags)
	{
		return (int)(flags & (w)1) == 1;
	}
	private static bool UpdatesPosition(w flags)
	{
		return (int)(flags & (w)4) == 4;
	}
	private void GdiComment()
	{
		this.GetWriter().ReadUInt32();
		boq commentType = (boq)((int)this.GetWriter().ReadUInt32());
		// The two fields just read are only peeked: the stream is rewound 8 bytes so
		// EmfPlusRecordReader reads them again itself.
		this.GetWriter().BaseStream.Position = this.GetWriter().BaseStream.Position - 8L;
		switch (commentType)
		{
		case boq.Visio2013A:
		{
			// Only with mode bit 2 is the comment handed to EmfPlusRecordReader; otherwise it is
			// ignored.
			bool flag = (int)(this.mode & (aix)2) != 2;
			if (!flag)
			{
				EmfPlusRecordReader reader = new EmfPlusRecordReader(this.GetContext(), this.GetWriter(), this.builder);
				reader.ProcessRecords();
				// Bit 1 is set when the reader requests device-context drawing and cleared
				// otherwise, so following ordinary records play only after such a request.
				this.mode = ((!reader.IsDcRequested()) ? (this.mode & (aix)(-2)) : (this.mode | (aix)1));
				bool flag2 = reader.IsEndOfFile() || reader.IsDcRequested();
				// On end of file or such a request, the builder's content is wrapped in a new
				// Drawing2 with a new TransformMatrix scaled 1.3333334 on both axes and added to
				// GetOptions().jwk().
				if (flag2)
				{
					Drawing2 value = new Drawing2();
					value.acoq(new TransformMatrix());
					value.__n378b42d25ddcb8bce6bc2329().yme(1.3333334f, 1.3333334f);
					// The builder's jwk() drawing gets a fresh transform before it is added; the
					// jwj() drawing is added only when it has children, then replaced by an empty
					// Drawing2 so it is not added again.
					this.builder.jwk().acoq(new TransformMatrix());
					value.jul(this.builder.jwk());
					bool flag3 = this.builder.jwj().jun().Count > 0;
					if (flag3)
					{
						value.jul(this.builder.jwj());
					}
					this.GetOptions().jwk().jul(value);
					this.builder.jwj(new Drawing2());
				}
			}
			break;
		}
		// Other comment kinds are ignored.
		case boq.Unknown:
		case boq.Visio2013B:
			break;
		}
	}
}
