using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

/// <summary> EMF+ Parser
/// 
/// Parses an EMF+ record stream and calls the renderer's methods for the drawing records.
/// </summary>
internal sealed class EmfPlusRecordReader
{
	private GraphicsStateTracker emfplus;
	private DrawingBuilder emfrenderer;
	
	private BinaryShapeReader2 stream;

	private bool getdcflag; // set after an EmfPlusGetDC record
	private bool endoffile; // set after an EmfPlusEndOfFile record

	private TransformMatrix neercraftTransform;
	
	internal EmfPlusRecordReader(GraphicsStateTracker emf, BinaryShapeReader2 str, DrawingBuilder emfr)
	{
		this.emfplus = emf;
		this.stream = str;
		this.emfrenderer = emfr;
		
		getdcflag = false;
		endoffile = false;
	}

	internal Hashtable GetObjectTable()
	{
		return emfplus.GetNamedEntries();
	}

	internal BinaryShapeReader2 GetReader()
	{
		return stream;
	}

	internal bool IsDcRequested()
	{
		return getdcflag;
	}

	internal bool IsEndOfFile()
	{
		return endoffile;
	}

	/// <summary> Process the EMF+ records of the stream.
	/// 
	/// The stream starts with the data size and one more 32 bit value.
	/// </summary>
	internal void ProcessRecords()
	{
		uint totalread = stream.ReadUInt32();
		stream.ReadUInt32();
		long end = stream.BaseStream.Position + totalread - 4L;
		// loop through each EMF+ record.
		// each EMF+ record consists of a record header and the record data (depends on the record type).
		while (stream.BaseStream.Position < end)
		{
			long offset = stream.BaseStream.Position; // the current record offset before parsing each record.
			EmfPlusRecordType recordType = (EmfPlusRecordType)(stream.ReadUInt16()); // the current record's RecordType enum constant.
			int recordflags = stream.ReadUInt16(); // the current record's flags.
			uint recordSize = stream.ReadUInt32(); // the current record's record size in bytes. This includes the record header size.
			
			stream.BaseStream.Position = stream.BaseStream.Position - 6;
			
			getdcflag = false;
			
			switch (recordType)
			{
				
				case EmfPlusRecordType.EmfPlusOffsetClip: 
					parseEmfPlusOffsetClip();
					break;
				
				case EmfPlusRecordType.EmfPlusResetClip: 
					parseEmfPlusResetClip();
					break;
				
				case EmfPlusRecordType.EmfPlusSetClipPath: 
					parseEmfPlusSetClipPath();
					break;
				
				case EmfPlusRecordType.EmfPlusSetClipRect: 
					parseEmfPlusSetClipRect();
					break;
				
				case EmfPlusRecordType.EmfPlusSetClipRegion: 
					parseEmfPlusSetClipRegion();
					break;
				
				case EmfPlusRecordType.EmfPlusComment: 
					Log(recordType.ToString());
					break;
				
				case EmfPlusRecordType.EmfPlusEndOfFile: 
					parseEmfPlusEndOfFile();
					break;
				
				case EmfPlusRecordType.EmfPlusGetDC: 
					parseEmfPlusGetDC();
					break;
				
				case EmfPlusRecordType.EmfPlusHeader: 
					parseEmfPlusHeader();
					break;
				
				case EmfPlusRecordType.EmfPlusClear: 
					parseEmfPlusClear();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawArc: 
					parseEmfPlusDrawArc();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawBeziers: 
					parseEmfPlusDrawBeziers();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawClosedCurve: 
					parseEmfPlusDrawClosedCurve();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawCurve: 
					parseEmfPlusDrawCurve();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawDriverstring: 
					parseEmfPlusDrawDriverstring();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawEllipse: 
					parseEmfPlusDrawEllipse();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawImage: 
					parseEmfPlusDrawImage();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawImagePoints: 
					parseEmfPlusDrawImagePoints();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawLines: 
					parseEmfPlusDrawLines();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawPath: 
					parseEmfPlusDrawPath();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawPie: 
					parseEmfPlusDrawPie();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawRects: 
					parseEmfPlusDrawRects();
					break;
				
				case EmfPlusRecordType.EmfPlusDrawstring: 
					parseEmfPlusDrawstring();
					break;
				
				case EmfPlusRecordType.EmfPlusFillClosedCurve: 
					parseEmfPlusFillClosedCurve();
					break;
				
				case EmfPlusRecordType.EmfPlusFillEllipse: 
					parseEmfPlusFillEllipse();
					break;
				
				case EmfPlusRecordType.EmfPlusFillPath: 
					parseEmfPlusFillPath();
					break;
				
				case EmfPlusRecordType.EmfPlusFillPie: 
					parseEmfPlusFillPie();
					break;
				
				case EmfPlusRecordType.EmfPlusFillPolygon: 
					parseEmfPlusFillPolygon();
					break;
				
				case EmfPlusRecordType.EmfPlusFillRects: 
					parseEmfPlusFillRects();
					break;

				case EmfPlusRecordType.EmfPlusFillRegion:
					parseEmfPlusFillRegion();
					break;
				
				case EmfPlusRecordType.EmfPlusObject: 
					parseEmfPlusObject();
					break;
				
				case EmfPlusRecordType.EmfPlusSerializableObject: 
					parseEmfPlusSerializableObject();
					break;
				
				case EmfPlusRecordType.EmfPlusBeginContainer: 
					Log(recordType.ToString());
					break;
				
				case EmfPlusRecordType.EmfPlusBeginContainerNoParams: 
					Log(recordType.ToString());
					break;
				
				case EmfPlusRecordType.EmfPlusEndContainer: 
					Log(recordType.ToString());
					emfrenderer.jwk().acoq(new TransformMatrix());
					emfrenderer.jwk().GetDocument().yme(4.0f / 3.0f, 4.0f / 3.0f);
					break;
				
				case EmfPlusRecordType.EmfPlusRestore: 
					parseEmfPlusRestore();
					break;
				
				case EmfPlusRecordType.EmfPlusSave: 
					parseEmfPlusSave();
					break;
				
				case EmfPlusRecordType.EmfPlusSetTSGraphics: 
				case EmfPlusRecordType.EmfPlusSetTSClip: 
					Log(recordType.ToString());
					break;
				
				case EmfPlusRecordType.EmfPlusMultiplyWorldTransform: 
					parseEmfPlusMultiplyWorldTransform();
					break;
				
				case EmfPlusRecordType.EmfPlusResetWorldTransform: 
					parseEmfPlusResetWorldTransform();
					break;
				
				case EmfPlusRecordType.EmfPlusRotateWorldTransform: 
					parseEmfPlusRotateWorldTransform();
					break;
				
				case EmfPlusRecordType.EmfPlusScaleWorldTransform: 
					parseEmfPlusScaleWorldTransform();
					break;
				
				case EmfPlusRecordType.EmfPlusSetPageTransform: 
					parseEmfPlusSetPageTransform();
					break;
				
				case EmfPlusRecordType.EmfPlusSetWorldTransform: 
					parseEmfPlusSetWorldTransform();
					break;
				
				case EmfPlusRecordType.EmfPlusTranslateWorldTransform: 
					parseEmfPlusTranslateWorldTransform();
					break;
				
				case EmfPlusRecordType.EmfPlusMultiFormatStart: 
				case EmfPlusRecordType.EmfPlusMultiFormatSection: 
				case EmfPlusRecordType.EmfPlusMultiFormatEnd: 
				case EmfPlusRecordType.EmfPlusStrokeFillPath: 
					Log(recordType.ToString());
					break;
				
				case EmfPlusRecordType.EmfPlusSetRenderingOrigin: 
					break;
				
				case EmfPlusRecordType.EmfPlusSetAntiAliasMode: 
					break;
				
				case EmfPlusRecordType.EmfPlusSetTextRenderingHint: 
					break;
				
				case EmfPlusRecordType.EmfPlusSetTextContrast: 
					break;
				
				case EmfPlusRecordType.EmfPlusSetInterpolationMode: 
					break;
				
				case EmfPlusRecordType.EmfPlusSetPixelOffsetMode: 
					break;
				
				case EmfPlusRecordType.EmfPlusSetCompositingMode: 
					break;
				
				case EmfPlusRecordType.EmfPlusSetCompositingQuality: 
					break;

				default: 
					Log(recordType.ToString());
					break;
				
			}
			
			// Skip to the end of the record to ensure consistency
			if (recordSize == 0)
			{
				break;
			}
			stream.BaseStream.Position = offset + recordSize;
		}
	}
	
	
	/// <summary> Parse EMF+ brush objects to the various brush objects.  See the FillKind enum
	/// for the brush types.
	/// </summary>
	private MarkupNode parseEmfPlusBrush(int size)
	{
		stream.ReadBytes(4); // header
		FillKind brushType = (FillKind) (stream.ReadUInt32());
		size -= 8;
		MarkupNode b = null;
		
		switch (brushType)
		{
			
			// SolidBrush
			case FillKind.Solid: 
				{
					Color solidColor = stream.ReadColor();
					b = new SolidFillShape(ColorConverter.ToStoredColor(solidColor));
					break;
				}
			
			// HatchBrush
			case FillKind.Hatch: 
				{
					HatchStyle style = (HatchStyle) (int) (stream.ReadUInt32());
					Color fg = stream.ReadColor();
					Color bg = stream.ReadColor();
					b = new HatchBrushInfo(style, ColorConverter.ToStoredColor(fg), ColorConverter.ToStoredColor(bg));
					break;
				}
			
			// TextureBrush
			case FillKind.Texture: 
				{
					b = parseEmfPlusTextureBrush(size);
					break;
				}
			
			// PathGradientBrush
			case FillKind.PathGradient: 
				{
					b = parseEmfPlusPathGradientBrush();
					break;
				}
			// LinearGradientBrush
			case FillKind.LinearGradient: 
				{
					b = parseEmfPlusLinearGradientBrush();
					break;
				}
			}
		return b;
	}

	

	/// <summary> Parse EMF+ CustomLineCaps.
	/// 
	/// </summary>
	private CustomLineCap parseEmfPlusCustomLineCapData()
	{
		
		stream.ReadBytes(4); // header

		var customLineCapType = (CapKind) (stream.ReadInt32()); // type
		
		CustomLineCap customLineCap = null;
		if (customLineCapType == CapKind.AdjustableArrowCap)
		{
			customLineCap = parseEmfPlusCustomLineCapArrowData();
		}
		else
		{
			customLineCap = parseEmfPlusCustomLineCapData2();
		}
		
		return customLineCap;
	}



	/// <summary> Parse EMF+ fonts.
	/// 
	/// </summary>
	private Font parseEmfPlusFont()
	{
		stream.ReadBytes(4); // header
		float emSize = stream.ReadSingle();
		GraphicsUnit unit = (GraphicsUnit) stream.ReadUInt32();
		FontStyle style = (FontStyle) stream.ReadInt32();
		stream.ReadUInt32();
		uint length = stream.ReadUInt32();
		
		// read in the actual characters and make font.
		checkCount(length, 2);
		string fontName = Encoding.Unicode.GetString(stream.ReadBytes(2 * (int) length));
		var f = new Font(fontName, emSize, style, unit);
		return f;
	}

	/// <summary> Parse EMF+ images.
	/// 
	/// </summary>
	private byte[] parseEmfPlusImage(int size)
	{
		
		stream.ReadBytes(4); // header
		var type = (ImageKind) stream.ReadUInt32(); // ImageDataType
		size -= 8;
		
		byte[] imagedata = null;
		
		// actual image types.
		if (type == ImageKind.ImageTypeMetafile)
		{
			imagedata = parseEmfPlusImageMetafile(size);
		}
		else if (type == ImageKind.ImageTypeBitmap)
		{
			imagedata = parseEmfPlusImageBitmap(size);
		}
		return imagedata;
	}

	/// <summary> Parse EMF+ image attributes
	/// 
	/// </summary>
	private ImageAttributes parseEmfPlusImageAttributes()
	{
		stream.ReadBytes(4); // header
		stream.ReadBytes(4); // reserved
		stream.ReadUInt32(); // WrapMode enum constant
		stream.ReadColor(); // intARGB
		stream.ReadInt32(); // object clamp
		stream.ReadBytes(4); // reserved
		return null;
	}

	/// <summary> Parse an EMF+ path to a GraphicsPath.
	/// 
	/// </summary>
	private GraphicsPath parseEmfPlusPath()
	{
		stream.ReadBytes(4); // header
		int i;
		
		int numpoints = stream.ReadInt32();
		var jn = stream.ReadUInt16();
		stream.ReadInt16();
		
		var ints = (jn & 2048) >> 11 > 0;
		var shorts = (jn & 16384) >> 14 > 0;
		
		checkCount(numpoints, 1);
		PointF[] points = stream.ReadPointArray(ints, shorts, numpoints);
		byte[] types = new byte[numpoints];
		for (i = 0; i < numpoints; i++)
		{
			if (ints)
			{
				types[i] = (byte) emfplusPathPointTypeConverter();
			}
			else
			{
				types[i] = (byte) emfplusPathPointTypeCompressedConverter();
			}
		}

		var short1 = new GraphicsPath(points, types);
		return short1;
	}

	/// <summary> Parse EMF+ pen object.
	/// 
	/// </summary>
	private LineStyle2 parseEmfPlusPen(int size)
	{
		long offset = stream.BaseStream.Position;
		stream.ReadBytes(4); // header
		stream.ReadBytes(4); // reserved
		var penData = (PenFlags) (int) stream.ReadUInt32();
		
		stream.ReadUInt32(); // unit
		float penWidth = stream.ReadSingle();
		if ((penData & PenFlags.PenDataTransform) == PenFlags.PenDataTransform)
		{
			stream.ReadMatrix2();
		}
		
		LineCap lineCap = LineCap.Flat;
		if ((penData & PenFlags.PenDataStartCap) == PenFlags.PenDataStartCap)
		{
			lineCap = (LineCap)stream.ReadInt32();
		}
		
		var endCap = LineCap.Flat;
		if ((penData & PenFlags.PenDataEndCap) == PenFlags.PenDataEndCap)
		{
			endCap = (LineCap)stream.ReadInt32();
		}
		
		LineJoin lineJoin = LineJoin.Miter;
		if ((penData & PenFlags.PenDataJoin) == PenFlags.PenDataJoin)
		{
			lineJoin = (LineJoin)stream.ReadInt32();
		}
		
		float miterLimit = -1;
		if ((penData & PenFlags.PenDataMiterLimit) == PenFlags.PenDataMiterLimit)
		{
			miterLimit = stream.ReadSingle();
		}

		DashStyle lineStyle = DashStyle.Solid;
		if ((penData & PenFlags.PenDataLineStyle) == PenFlags.PenDataLineStyle)
		{
			lineStyle = (DashStyle)stream.ReadInt32();
		}

		DashCap dashCap = DashCap.Flat;
		if ((penData & PenFlags.PenDataDashedLineCap) == PenFlags.PenDataDashedLineCap)
		{
			dashCap = (DashCap)stream.ReadInt32();
		}
		float dashOffset = 0;
		if ((penData & PenFlags.PenDataDashedLineOffset) == PenFlags.PenDataDashedLineOffset)
		{
			dashOffset = stream.ReadSingle();
		}
		
		float[] dashPattern = null;
		if ((penData & PenFlags.PenDataDashedLine) == PenFlags.PenDataDashedLine)
		{
			var dashPatternLen = stream.ReadInt32();
			checkCount(dashPatternLen, 4);
			dashPattern = new float[dashPatternLen];
			for (var i = 0; i < dashPatternLen; i++)
			{
				dashPattern[i] = stream.ReadSingle();
			}
		}
		
		if ((penData & PenFlags.PenDataNonCenter) == PenFlags.PenDataNonCenter)
		{
			stream.ReadInt32(); // alignment, not applied
		}
		
		float[] compoundArray = null;
		if ((penData & PenFlags.PenDataCompoundLine) == PenFlags.PenDataCompoundLine)
		{
			var compandlen = stream.ReadInt32();
			checkCount(compandlen, 4);
			compoundArray = new float[compandlen];
			for (var i = 0; i < compandlen; i++)
			{
				compoundArray[i] = stream.ReadSingle();
			}
		}
		
		CustomLineCap startCustomLinecap = null;
		if ((penData & PenFlags.PenDataCustomStartCap) == PenFlags.PenDataCustomStartCap)
		{
			stream.ReadInt32();
			startCustomLinecap = parseEmfPlusCustomLineCapData();
		}
		
		CustomLineCap endCustomLinecap = null;
		if ((penData & PenFlags.PenDataCustomEndCap) == PenFlags.PenDataCustomEndCap)
		{
			stream.ReadInt32();
			endCustomLinecap = parseEmfPlusCustomLineCapData();
		}
		
		MarkupNode brush = this.parseEmfPlusBrush(size - 
			(int)(stream.BaseStream.Position - offset)); // this can only be a brush, see specifications
		
		LineStyle2 lp = new LineStyle2(brush, penWidth);
		
		// apply additional pen attributes.
		if ((penData & PenFlags.PenDataStartCap) == PenFlags.PenDataStartCap)
		{
			lp.SetEndCap(lineCap);
		}

		if ((penData & PenFlags.PenDataEndCap) == PenFlags.PenDataEndCap)
		{
			lp.SetStartCap(endCap);
		}
		if ((penData & PenFlags.PenDataJoin) == PenFlags.PenDataJoin)
		{
			lp.SetLineJoin(lineJoin);
		}
		if ((penData & PenFlags.PenDataMiterLimit) == PenFlags.PenDataMiterLimit)
		{
			lp.SetMiterLimit(miterLimit);
		}
		if ((penData & PenFlags.PenDataLineStyle) == PenFlags.PenDataLineStyle)
		{
			lp.SetDashStyle(lineStyle);
		}
		if ( (penData & PenFlags.PenDataDashedLineCap) == PenFlags.PenDataDashedLineCap)
		{
			lp.SetDashCap(dashCap);
		}
		if ((penData & PenFlags.PenDataDashedLineOffset) == PenFlags.PenDataDashedLineOffset)
		{
			lp.SetDashOffset(dashOffset);
		}
		if ((penData & PenFlags.PenDataDashedLine) == PenFlags.PenDataDashedLine)
		{
			lp.SetDashPattern(dashPattern);
		}
		if ((penData & PenFlags.PenDataCompoundLine) == PenFlags.PenDataCompoundLine)
		{
			lp.SetCompoundArray(compoundArray);
		}

		if ((penData & PenFlags.PenDataCustomStartCap) == PenFlags.PenDataCustomStartCap)
		{
			lp.SetEndCustomCap(startCustomLinecap);
		}

		if ((penData & PenFlags.PenDataCustomEndCap) == PenFlags.PenDataCustomEndCap)
		{
			lp.SetStartCustomCap(endCustomLinecap);
		}
		return lp;
	}



	/// <summary> Parse an EMF+ region.
	/// 
	/// </summary>
	private Region parseEmfPlusRegion()
	{
		stream.ReadBytes(4); // header
		stream.ReadInt32(); // region node count
		Log(StringTable.GetString2(-231464830));
		// regions are not converted.
		return null;
	}


	/// <summary> Parse an EMF+ StringFormat object.
	/// 
	/// </summary>
	private StringFormat parseEmfPlusStringFormat()
	{
		stream.ReadBytes(4); // header
		var stringFormatFlags = (StringFormatFlags) stream.ReadUInt32();
		stream.ReadBytes(4); // language id.
		var hAlign = (StringAlignment) stream.ReadUInt32(); // hAlign
		var vAlign = (StringAlignment) stream.ReadUInt32(); // vAlign
		
		var sf = new StringFormat(stringFormatFlags);
		sf.Alignment = hAlign;
		sf.LineAlignment = vAlign;
		
		return sf;
	}



	/// <summary> Parse an image bitmap.
	/// 
	/// </summary>
	private byte[] parseEmfPlusImageBitmap(int size)
	{
		
		var width = stream.ReadInt32();
		var height = stream.ReadInt32();
		int stride = stream.ReadInt32(); // stride
		var pixelFormat = (PixelFormat) (int) stream.ReadUInt32(); // PixelFormat enum constant.
		var type = (BitmapKind) (int) stream.ReadUInt32(); // Type enum constant.
		
		size -= 4 * 5; // 20 bytes already read!
		
		byte[] smallarr = null;
		if ((int) type == 0)
		{
			// raw pixel data
			Log(StringTable.GetString2(-231350428));
			smallarr = rawdataformat(width, height, stride, pixelFormat);
			
		}
		else if (type == BitmapKind.ImageDataTypeCompressed)
		{
			smallarr = stream.ReadBytes(size); // compressed image data (PNG/BMP/JPEG etc.)
		}
		return smallarr;
	}
	
	// processes the raw image data from the datastream.
	private byte[] rawdataformat(int width, int height, int strideneg, PixelFormat pixelFormat)
	{
		int i;
		if (((int) pixelFormat & (int) PixelFormat.Indexed) > 0)
		{
			// indexed formats are preceded by a palette.
			stream.ReadUInt32();

			var paletteCount = stream.ReadInt32();
			checkCount(paletteCount, 4);
			var paletteEntries = new Color[paletteCount];
			for (i = 0; i < paletteCount; i++)
			{
				paletteEntries[i] = stream.ReadColor();
			}
		}
		
		var bitsPerPixel = ((int) pixelFormat & 0xFF00) >> 8;
		if (width < 0 || height < 0)
		{
			throw new InvalidDataException();
		}
		long rowBytes = (long) bitsPerPixel * width / 8;
		checkCount(1, rowBytes);
		checkCount(height, Math.Max(1L, rowBytes));
		var realstridesize = (int) rowBytes;
		var oldstride = strideneg - realstridesize;
		var smallarr = new byte[height * realstridesize];
		
		for (var h = height - 1; h >= 0; h--)
		{
			stream.Read(smallarr, h * realstridesize, realstridesize);
			stream.BaseStream.Seek(oldstride, SeekOrigin.Current);
		}
		
		var imagetobuild = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		try
		{
			// i is the array offset
			i = 0;

			switch (pixelFormat)
			{
				case PixelFormat.Format24bppRgb:
				{
					for (var h = 0; h < height; h++)
					{
						for (var w = 0; w < width; w++)
						{
							// scan row by row
							int red = smallarr[i++] & 255;
							int green = smallarr[i++] & 255;
							var blue = smallarr[i++] & 255;
							imagetobuild.SetPixel(w, h, Color.FromArgb(blue, green, red));
						}
					}

					break;
				}
				case PixelFormat.Format32bppRgb:
				{
					for (var h = 0; h < height; h++)
					{
						for (var w = 0; w < width; w++)
						{
							// scan row by row
							int blue = smallarr[i++] & 255;
							int green = smallarr[i++] & 255;
							int red = smallarr[i++] & 255;
							i++; // padvalue
							imagetobuild.SetPixel(w, h, Color.FromArgb(red, green, blue));
						}
					}

					break;
				}
				case PixelFormat.Format32bppArgb:
				{
					for (var h = 0; h < height; h++)
					{
						for (var w = 0; w < width; w++)
						{
							var blue = smallarr[i++] & 255;
							var green = smallarr[i++] & 255;
							var red = smallarr[i++] & 255;
							var alpha = smallarr[i++] & 255;
							imagetobuild.SetPixel(w, h, Color.FromArgb(alpha, red, green, blue));
						}
					}

					break;
				}
				default: Log(StringTable.GetString2(-231350452) + pixelFormat); break;
			}
			
			var os = new MemoryStream();
			imagetobuild.Save(os, ImageFormat.Png);
			var short1 = os.ToArray();
			return short1;
		}
		finally
		{
			if (imagetobuild != null)
			{
				((IDisposable) imagetobuild).Dispose();
			}
		}
	}

	/// <summary> Parse EMF+ BlendColors to a ColorBlend.
	/// 
	/// </summary>
	private ColorBlend parseEmfPlusBlendColors()
	{
		
		var blendPoints = stream.ReadInt32(); // blendpoints
		checkCount(blendPoints, 8);
		
		var blendPositions = stream.ReadSingleArray(blendPoints);
		
		var blendColors = new Color[blendPoints];
		for (var i = 0; i < blendPoints; i++)
		{
			blendColors[i] = stream.ReadColor();
		}
		ColorBlend cb = new ColorBlend();
		cb.Positions = blendPositions;
		cb.Colors = blendColors;
		return cb;
	}



	/// <summary> Parse an EMF+ Blend (pair of factors and positions) to a Blend object.
	/// 
	/// </summary>
	private Blend parseEmfPlusBlend()
	{
		
		var blendPoints = stream.ReadInt32();
		checkCount(blendPoints, 8);
		var blendPositions = stream.ReadSingleArray(blendPoints);
		float[] blendFactors = stream.ReadSingleArray(blendPoints);
		
		// setup the Blend object.
		Blend blend = new Blend();
		blend.Positions = blendPositions;
		blend.Factors = blendFactors;
		return blend;
	}
	
	/// <summary> Parse an EMF+ path preceded by its data size.
	/// 
	/// </summary>
	private GraphicsPath parseEmfPlusPathContainer()
	{
		var recordSize = stream.ReadInt32(); // datasize; in bytes
		var pos = stream.BaseStream.Position; // need to set the stream after the GraphicsPath has been read..
		var p = parseEmfPlusPath();
		stream.BaseStream.Position = pos + recordSize;
		return p;
	}
	
	/// <summary> Parse an EMF+ subpath object to a closed GraphicsPath.
	/// 
	/// </summary>
	private GraphicsPath parseEmfPlusSubpath()
	{
		var nav_pointCount = stream.ReadInt32(); // number of points
		var pointArray = stream.ReadPointArray(false, false, nav_pointCount);
		var p = new GraphicsPath();
		p.AddLines(pointArray);
		p.CloseFigure();
		
		return p;
	}

	/// <summary> Convert an EMF+ adjustable arrow cap to an AdjustableArrowCap.
	/// 
	/// </summary>
	private AdjustableArrowCap parseEmfPlusCustomLineCapArrowData()
	{
		AdjustableArrowCap customCap;

		float widthScale = stream.ReadSingle();
		float height = stream.ReadSingle();
		float middleInset = stream.ReadSingle();

		bool isFilled = !(stream.ReadInt32() == 0);
		var baseCap = (LineCap) (int)stream.ReadUInt32();
		var baseInset = (LineCap) stream.ReadInt32();
		var strokeJoin = (LineJoin) stream.ReadInt32();
		stream.ReadSingle();
		stream.ReadSingle();
		stream.ReadBytes(8); // padding.
		stream.ReadBytes(8); // custom linecap data
		
		
		customCap = new AdjustableArrowCap(widthScale, height);
		customCap.Filled = isFilled;
		customCap.MiddleInset = middleInset;
		customCap.SetStrokeCaps(baseCap, baseInset);
		customCap.StrokeJoin = strokeJoin;
		return customCap;
	}

	/// <summary> Parse EMF+ custom line cap data to a path based cap.
	/// 
	/// </summary>
	private CustomLineCap parseEmfPlusCustomLineCapData2()
	{
		var fillPathLen = (CustomCapFlags) stream.ReadUInt32(); // dataFlags
		LineCap strokeCap = (LineCap) (int) stream.ReadUInt32(); // baseCap
		stream.ReadSingle(); // baseInset
		LineCap startCap = (LineCap) (int) stream.ReadUInt32(); // strokeStartCap
		LineCap endCap = (LineCap) (int) stream.ReadUInt32(); // strokeEndCap
		LineJoin lineJoin = (LineJoin) (int) stream.ReadUInt32(); // strokeJoin
		stream.ReadSingle(); // strokeMiterLimit
		stream.ReadSingle(); // widthScale
		stream.ReadBytes(8); // fillHotSpot
		stream.ReadBytes(8); // strokeHotSpot
		
		
		// import the fill path and convert, apparently this is optional.
		GraphicsPath fillPath = null;
		if ((fillPathLen & CustomCapFlags.CustomLineCapDataFillPath) == CustomCapFlags.CustomLineCapDataFillPath)
		{
			var len = stream.ReadInt32(); // fillPathDataSize
			long pos = stream.BaseStream.Position;
			fillPath = parseEmfPlusPath(); // fillPath
			stream.BaseStream.Position = pos + len;
		}
		
		GraphicsPath strokePath = null;
		if ((fillPathLen & CustomCapFlags.CustomLineCapDataLinePath) == CustomCapFlags.CustomLineCapDataLinePath)
		{
			var len = stream.ReadInt32(); // strokePathDataSize
			long pos = stream.BaseStream.Position;
			strokePath = parseEmfPlusPath(); // strokePath
			stream.BaseStream.Position = pos + len;
		}
		
		// convert
		var customLineCap = new PathLineCap(fillPath, strokePath, strokeCap);
		customLineCap.SetStrokeCaps(startCap, endCap);
		customLineCap.StrokeJoin = lineJoin;
		return customLineCap;
	}



	/// <summary> Parses a PointF structure preceded by a reserved value.
	/// 
	/// </summary>
	private PointF parseEmfPlusPointF()
	{
		stream.ReadInt32(); // reserved
		float x = stream.ReadSingle();
		float y = stream.ReadSingle();
		return new PointF(x, y);
	}



	/// <summary> Parse an EMF+ LinearGradientBrush to a gradient brush.  Blend factors are read
	/// but not applied.
	/// </summary>
	private GradientBrush parseEmfPlusLinearGradientBrush()
	{
		BrushFlags brushDataFlags = (BrushFlags)(stream.ReadInt32());
		WrapMode wrapMode = (WrapMode)(stream.ReadInt32()); // wrapMode
		System.Drawing.RectangleF rect = stream.ReadRawRectangleF();
		Color startColor = stream.ReadColor();
		Color endColor = stream.ReadColor();
		stream.ReadBytes(4); // reserved
		stream.ReadBytes(4); // reserved

		System.Drawing.Drawing2D.Matrix m = null;
		if ((brushDataFlags & BrushFlags.BrushDataTransform) > 0)
		{
			m = stream.ReadMatrix2();
		}

		ColorBlend a_colorblend = null;
		if ((brushDataFlags & BrushFlags.BrushDataPresetColors) == BrushFlags.BrushDataPresetColors)
		{
			a_colorblend = parseEmfPlusBlendColors();
		}
		if ((brushDataFlags & BrushFlags.BrushDataBlendFactorsH) == BrushFlags.BrushDataBlendFactorsH)
		{
			parseEmfPlusBlend();
		}
		if ((brushDataFlags & BrushFlags.BrushDataBlendFactorsV) == BrushFlags.BrushDataBlendFactorsV)
		{
			parseEmfPlusBlend();
		}
		GradientBrush ahg = new GradientBrush(rect, ColorConverter.ToStoredColor(startColor), ColorConverter.ToStoredColor(endColor));
		ahg.SetWrapMode(wrapMode); 
		
		if (m != null)
		{
			ahg.SetFillSettings(MatrixFormatter.FromMatrix(m));
		}
		if (a_colorblend == null)
		{
			a_colorblend = new ColorBlend();
			a_colorblend.Colors = new Color[] { startColor, endColor };
			a_colorblend.Positions = new float[] { 0, 1 };
		}
		
		if (ahg.GetSegments() != null)
		{
			ahg.GetSegments()[0] = new UnitValue(ArgbColor.FromColor(endColor), 0);
			ahg.GetSegments()[1] = new UnitValue(ArgbColor.FromColor(startColor), 1);
		}
		return ahg;
	}



	/// <summary> Parse EMF+ PathGradientBrush.
	/// 
	/// </summary>
	private PathGradientBrushModel parseEmfPlusPathGradientBrush()
	{
		var brushDataFlags = (BrushFlags) (int) stream.ReadUInt32(); // brushData; see specs
		stream.ReadInt32(); // reserved
		stream.ReadColor(); // centerColor
		var focusScales = stream.ReadRawPointF(); // center point
		var brushSurroundColorsCount = stream.ReadInt32();
		checkCount(brushSurroundColorsCount, 4);
		
		var brushSurroundColors = new Color[brushSurroundColorsCount];
		for (int i = 0; i < brushSurroundColorsCount; i++)
		{
			brushSurroundColors[i] = stream.ReadColor();
		}
		
		var pgb = new ShapeGeometry();
		if ((brushDataFlags & BrushFlags.BrushDataTransform) == BrushFlags.BrushDataTransform)
		{
			stream.ReadMatrix2();
		}
		if ((brushDataFlags & BrushFlags.BrushDataPresetColors) == BrushFlags.BrushDataPresetColors)
		{
			this.parseEmfPlusBlendColors();
		}
		
		if ((brushDataFlags & BrushFlags.BrushDataBlendFactorsH) == BrushFlags.BrushDataBlendFactorsH)
		{
			this.parseEmfPlusBlend();
		}
		
		if ((brushDataFlags & BrushFlags.BrushDataFocusScales) == BrushFlags.BrushDataFocusScales)
		{
			parseEmfPlusPointF();
		}
		var pools = new PathGradientBrushModel(pgb, focusScales);
		return pools;
	}

	/// <summary> Convert an EMF+ path point type byte to a PathPointType.
	/// 
	/// </summary>
	private PathPointType emfplusPathPointTypeCompressedConverter()
	{
		PathPointType foo;
		byte typeb = stream.ReadByte();
		var a_flags = (PathPointFlags)((typeb & 240) >> 4);
		var a_type = (PathPointKind) (typeb & 15);
		if ((int) a_type == 0)
		{
			foo = PathPointType.Start;
		}
		else if (a_type == PathPointKind.PathPointTypeLine)
		{
			foo = PathPointType.Line;
		}
		else if (a_type == (PathPointKind.PathPointTypeBezier))
		{
			foo = PathPointType.Bezier;
		}
		else
		{
			foo = System.Drawing.Drawing2D.PathPointType.Start;
		}
		
		if ((a_flags & PathPointFlags.PathPointTypeCloseSubpath) == PathPointFlags.PathPointTypeCloseSubpath)
		{
			foo |= PathPointType.CloseSubpath;
		}
		return foo;
	}

	/// <summary> Skip one byte and convert the following EMF+ path point type byte.
	/// 
	/// </summary>
	private PathPointType emfplusPathPointTypeConverter()
	{
		Log(StringTable.GetString2(-231350442));
		stream.ReadByte();
		PathPointType foo = emfplusPathPointTypeCompressedConverter();
		return foo;
	}

	/// <summary> Parse an EMF+ texture brush.
	/// </summary>
	private TextureBrushSettings parseEmfPlusTextureBrush(int size)
	{
		var brushDataFlags = (BrushFlags) (int) stream.ReadUInt32(); // brushData
		var wrapMode = (WrapMode) (int) stream.ReadInt32(); // wrapMode
		size -= 8; // read 8 bytes above

		Matrix m = null;
		if ((brushDataFlags & BrushFlags.BrushDataTransform) == BrushFlags.BrushDataTransform)
		{
			// Transform data is before the image.
			m = stream.ReadMatrix2();
			size -= 24;
		}
		
		byte[] imagedata = null;
		if (size > 16)
		{
			imagedata = this.parseEmfPlusImage(size);
		}

		TextureBrushSettings texturePaint = new TextureBrushSettings(imagedata, wrapMode);
		if (m != null)
		{
			texturePaint.SetFillSettings(MatrixFormatter.FromMatrix(m));
		}
		return texturePaint;
	}

	/// <summary> Parse an EMF+ metafile image.
	/// </summary>
	private byte[] parseEmfPlusImageMetafile(int size)
	{
		stream.ReadUInt32(); // metafile type
		stream.ReadUInt32(); // metafile data size
		size -= 8;
		byte[] data = stream.ReadBytes(size);
		// placeable WMF header followed by two zero bytes: drop those two bytes
		if (data[0] == 0xD7 && data[1] == 0xCD && data[2] == 0xC6 && data[3] == 0x9A && data[22] == 0 && data[23] == 0)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(data, 0, 22);
			ms.Write(data, 24, data.Length - 22 - 2);
			ms.Flush();
			data = ms.ToArray();
		}
		return data;
	}

	/// <summary> Parse EMF+ OffsetClip record.
	/// 
	/// </summary>
	private void parseEmfPlusOffsetClip()
	{
		stream.ReadUInt16(); // flags
		stream.ReadInt32(); // size
		stream.ReadInt32(); // datasize
		stream.ReadSingle(); // dx
		stream.ReadSingle(); // dy
		Log(StringTable.GetString2(-231350476));
	}

	/// <summary> Parse EMF+ ResetClip.
	/// 
	/// </summary>
	private void parseEmfPlusResetClip()
	{
		stream.ReadUInt16(); // flags
		stream.ReadInt32(); // size
		stream.ReadInt32(); // datasize
	}

	/// <summary> Parse EMF+ SetClipPath.
	/// 
	/// </summary>
	private void parseEmfPlusSetClipPath()
	{
		var flags = stream.ReadUInt16(); // flags
		int cliptype = (flags & 0xFF);
		stream.ReadInt32(); // size
		stream.ReadInt32(); // datasize

		var clippath = (GraphicsPath) GetObjectTable()[cliptype];
	}

	/// <summary> Parse EMF+ SetClipRect.
	/// 
	/// </summary>
	private void parseEmfPlusSetClipRect()
	{
		stream.ReadUInt16(); // flags
		stream.ReadInt32(); // size
		stream.ReadInt32(); // datasize
		stream.ReadRawRectangleF();
	}

	/// <summary> Parse EMF+ SetClipRegion.
	/// 
	/// </summary>
	private void parseEmfPlusSetClipRegion()
	{
		var flags = stream.ReadUInt16(); // flags
		int rgnid = (flags & 0xFF); // obid

		stream.ReadInt32(); // size
		stream.ReadInt32(); // datasize
		Region rgn = (Region) (GetObjectTable()[rgnid]);

		if (rgn == null)
		{
			rgn = new Region();
		}
	}

	/// <summary> Parse EMF+ EndOfFile.
	/// 
	/// </summary>
	private void parseEmfPlusEndOfFile()
	{
		stream.ReadBytes(12);
		endoffile = true;
	}

	/// <summary> Parse EMF+ Header.
	/// 
	/// </summary>
	private void parseEmfPlusHeader()
	{
		stream.ReadUInt16(); // flags
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		stream.ReadUInt32(); // version
		stream.ReadUInt32(); // emf+ flags
		stream.ReadInt32(); // logical dpi x
		stream.ReadInt32(); // logical dpi y
	}

	/// <summary> Parse EMF+ GetDC.
	/// 
	/// </summary>
	private void parseEmfPlusGetDC()
	{
		stream.ReadBytes(12);
		getdcflag = true;
	}

	/// <summary> Parse EMF+ Clear.
	/// 
	/// </summary>
	private void parseEmfPlusClear()
	{
		stream.ReadUInt16(); // flags
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize

		// fills the whole frame with the clear colour.
		Color colour = stream.ReadColor();
		try
		{
			var short1 = emfplus.GetSource().rmo();
			var background = new RectangleF(short1.X * 72.0f / emfplus.GetSource().rmk(), short1.Y * 72.0f / emfplus.GetSource().rml(), short1.Width * 72.0f / emfplus.GetSource().rmk(), short1.Height * 72.0f / emfplus.GetSource().rml());
			MarkupNode brush = new SolidFillShape(ArgbColor.FromColor(colour));
			emfrenderer.jwj(background, brush);
		}
		catch (Exception)
		{
		}
	}

	/// <summary> Parse EMF+ DrawArc record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawArc()
	{
		var objid = stream.ReadUInt16(); // flags
		bool compressed = ((objid & 0x4000) >> 14) > 0;
		var colorid = objid & 0xFF; // pen id
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // data size
		float startAngle = stream.ReadSingle(); // startAngle
		float sweepAngle = stream.ReadSingle(); // sweepAngle
		RectangleF dims = stream.ReadRectangleF(compressed);

		var currentPen = (LineStyle2)GetObjectTable()[colorid];
		
		emfrenderer.jwj(dims, startAngle, sweepAngle);
	}

	/// <summary> Parse EMF+ DrawBeziers record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawBeziers()
	{
		var flags = stream.ReadUInt16();
		bool compressdata = ((flags & 0x4000) >> 14) > 0;
		var ints = ((flags & 0x0800) >> 11) > 0;
		stream.ReadUInt32();
		stream.ReadUInt32();
		var numpoints = stream.ReadUInt32();

		stream.ReadPointArray(ints, compressdata, (int)numpoints);
	}

	/// <summary> Parse EMF+ DrawClosedCurve record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawClosedCurve()
	{
		var flags = stream.ReadUInt16();
		bool compressdata = ((flags & 0x4000) >> 14) > 0; // compressed points follow
		var ints = ((flags & 0x0800) >> 11) > 0;

		stream.ReadUInt32();
		stream.ReadUInt32();
		stream.ReadSingle(); // tension, ignored
		var npoints = stream.ReadUInt32();

		stream.ReadPointArray(ints, compressdata, (int)npoints);
	}

	/// <summary> Parse EMF+ DrawCurve record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawCurve()
	{
		var flags = stream.ReadUInt16();
		bool compressData = ((flags & 0x4000) >> 14) > 0;
		stream.ReadUInt32();
		stream.ReadUInt32();
		float tension = stream.ReadSingle();
		stream.ReadUInt32(); // offset
		stream.ReadUInt32(); // numSegments
		var npoints = stream.ReadUInt32();

		PointF[] ponts = stream.ReadPointArray(false, compressData, (int) npoints);

		emfrenderer.jwj(ponts, tension);
	}

	/// <summary> Parse EMF+ DrawDriverstring.
	/// 
	/// </summary>
	private void parseEmfPlusDrawDriverstring()
	{
		var flags = stream.ReadUInt16();
		bool isbrushident = (flags >> 15) > 0;
		var fontobjid = (flags & 0xFF);

		System.Drawing.Font f = (System.Drawing.Font) (GetObjectTable()[fontobjid]);

		TextMeasurer fontData = FontCatalog.GetInstance().MeasureFont(f.Name, 
			f.Size/96F, FontStyle.Regular);
		emfrenderer.vdu().otf(fontData);
		emfrenderer.vdu().ote(AimKind.AntiAliasGridFit);

		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize

		// this is either the color or the id of a brush object
		if (isbrushident)
		{
			stream.ReadColor();
		}
		else
		{
			var brushmemberid = stream.ReadInt32();
			var brush = (Brush) GetObjectTable()[brushmemberid];
		}

		var drawdriverstringflags = (StringFlags) (int) stream.ReadUInt32(); // drawdriverstring flags
		var matrixpresent = stream.ReadInt32();
		var szstring = stream.ReadInt32(); // number of glyphs
		checkCount(szstring, 2);

		string durs;
		if ((drawdriverstringflags & StringFlags.DriverStringOptionCmapLookup) == StringFlags.DriverStringOptionCmapLookup)
		{
			// 2 bytes of unicode text
			durs = Encoding.Unicode.GetString(stream.ReadBytes(szstring * 2));
		}
		else
		{
			FontFace fontFace = FontCatalog.GetInstance().TryCreateFont(f.Name, f.Style);

			var str_builder = new StringBuilder();
			for (var i = 0; i < szstring; i++)
			{
				var glyphidx = stream.ReadInt16();
				var textchar =
					(char)(fontFace.seh().ryl(glyphidx).zwi());
				str_builder.Append(textchar);
			}
			durs = str_builder.ToString();
		}
		var points = stream.ReadPointArray(false, false, szstring); // glyph positions

		Matrix transformMatrix = null;
		if (matrixpresent == 1)
		{
			transformMatrix = stream.ReadMatrix2();
		}
		if ((drawdriverstringflags & StringFlags.DriverStringOptionRealizedAdvance) == StringFlags.DriverStringOptionRealizedAdvance)
		{
			// only the first position is given; the text is drawn in one go.
			emfrenderer.vdu().ote(EnumKind.KerningOn);

			emfrenderer.__na4f9756846235d90c5d9c177(new PointF((float) points[0].X/96f, (float) points[0].Y/96f), durs);
		}
		else
		{
			for (var i = 0; i < szstring; i++)
			{
				var subString = durs[i].ToString();
				var ztm = new PointF((float) points[i].X/96f, (float) points[i].Y/96f);
				emfrenderer.vdu().ote(EnumKind.KerningOn);
				emfrenderer.__na4f9756846235d90c5d9c177(ztm, subString);

			}
		}

		if (transformMatrix != null)
		{
			if (!transformMatrix.IsIdentity)
			{
				emfrenderer.jwy();
			}
		}
	}

	/// <summary> Parse EMF+ DrawEllipse record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawEllipse()
	{
		var objectid = stream.ReadUInt16(); // flags
		bool frompixelorcoords = ((objectid & 0x4000) >> 14) > 0;
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize

		var dims = stream.ReadRectangleF(frompixelorcoords);
		emfrenderer.jwk(dims);
	}

	/// <summary> Parse EMF+ DrawImage.
	/// 
	/// </summary>
	private void parseEmfPlusDrawImage()
	{
		var flags = stream.ReadUInt16();
		bool isuinteps = ((flags & 0x4000) >> 14) > 0;
		var imageObjectId = (flags & 0xFF); // ImageObjectId
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		stream.ReadInt32(); // ImageAttributesId
		stream.ReadInt32(); // SrcUnit
		System.Drawing.RectangleF ressou = stream.ReadRawRectangleF(); // SrcRect
		var bro = stream.ReadRectangleF(isuinteps); //DstRect

		var imagedata = (byte[]) (GetObjectTable()[imageObjectId]);
		
		emfrenderer.jwj(imagedata, bro, ressou);
	}

	/// <summary> Parse EMF+ DrawImagePoints.
	/// 
	/// </summary>
	private void parseEmfPlusDrawImagePoints()
	{
		var objflags = stream.ReadUInt16();
		bool ispixelorunits = ((objflags & 0x4000) >> 14) > 0; // The units type of the Points data 
		bool pointtypeula = ((objflags & 0x0800) >> 11) > 0; // The format of the Points data
		var imageObjectId = (objflags & 0xFF);
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		stream.ReadUInt32(); // ImageAttributesId
		stream.ReadInt32(); // SrcUnit
		RectangleF netSrc = stream.ReadRawRectangleF(); // SrcRect
		var npoints = stream.ReadUInt32();

		PointF[] combinedpperumnt = stream.ReadPointArray(pointtypeula, ispixelorunits, (int)npoints);
		// destination from the first three points.
		var coordMatrixEvaluated = new RectangleF(
				combinedpperumnt[0].X, 
				combinedpperumnt[0].Y,
				combinedpperumnt[1].X - combinedpperumnt[0].X, 
				combinedpperumnt[2].Y - combinedpperumnt[0].Y);

		var imgx = (byte[]) (GetObjectTable()[imageObjectId]);
		
		Image imageval = Image.FromStream(new MemoryStream(imgx));
		try
		{
			ImageFormat2 forimfmt;
			forimfmt = ImageFormatDetector.DetectFormat(imgx);
			if (forimfmt == ImageFormat2.Emf || forimfmt == ImageFormat2.Wmf)
			{
				// an embedded metafile: the source starts at the origin.
				netSrc = new RectangleF(0, 0, netSrc.Width, netSrc.Height);
			}
		}
		finally
		{
			if (imageval != null)
			{
				((IDisposable) imageval).Dispose();
			}
		}
		emfrenderer.jwj(imgx, coordMatrixEvaluated, netSrc);
	}

	/// <summary> Parse EMF+ DrawLines record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawLines()
	{
		var objflags = stream.ReadUInt16();
		var ispixelunits = ((objflags & 0x4000) >> 14) > 0;
		var closethefigureflag = ((objflags & 0x2000) >> 13) > 0;
		var pointtypeflag = ((objflags & 0x0800) >> 11) > 0;
		var objid = (objflags & 0xFF);

		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		var npoints = stream.ReadUInt32();
		PointF[] points = stream.ReadPointArray(pointtypeflag, ispixelunits, (int)npoints);

		var pathz = new GraphicsPath();
		pathz.AddLines(points);
		if (closethefigureflag)
		{
			pathz.CloseFigure();
		}
		var pen = (LineStyle2)GetObjectTable()[objid];

		emfrenderer.jwj(points, (PathSegmentFlags[]) null, false);
	}

	/// <summary> Parse EMF+ DrawPath record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawPath()
	{
		var objectFlags = (stream.ReadUInt16());
		int pathObjectId = (objectFlags & 0xFF);
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // data size
		int penObjectId = stream.ReadInt32(); // PenId
		GraphicsPath graphicsPath = (GraphicsPath)GetObjectTable()[pathObjectId];
		LineStyle2 pen = (LineStyle2)GetObjectTable()[penObjectId];

		ShapeGeometry netGraphicsPath = PathConverter.Convert(graphicsPath);
		netGraphicsPath.SetTransform(emfrenderer.jwk().GetDocument());
		if (pen != null)
		{
			pen.SetWidth(pen.GetWidth()/72.0f);
		}
		netGraphicsPath.SetOwner(pen);

		if (pen != null && (pen.GetStartCap() == LineCap.Custom ||
			pen.GetEndCap() == LineCap.Custom))
		{
			// the arrow head goes at the end point of the path
			var points = graphicsPath.PathPoints;
			if (points.Length > 0)
				ArrowHeadRenderer.DrawArrowPath(netGraphicsPath, points[points.Length-1], false, 1.0f, pen);
		}
		emfrenderer.jwk().Add2(netGraphicsPath);
	}

	/// <summary> Parse EMF+ DrawPie record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawPie()
	{
		var flags = stream.ReadUInt16(); // flags
		bool fromsomethingthathasnothappened = ((flags & 0x4000) >> 14) > 0;
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize

		float startAngle = stream.ReadSingle();
		float sweepAngle = stream.ReadSingle();
		RectangleF dims = stream.ReadRectangleF(fromsomethingthathasnothappened);
		emfrenderer.jwk(dims, startAngle, sweepAngle);
	}

	/// <summary> Parse EMF+ DrawRects
	/// 
	/// </summary>
	private void parseEmfPlusDrawRects()
	{
		int i;
		var flags = stream.ReadUInt16(); // flags
		bool floats = ((flags & 0x4000) >> 14) > 0;
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		uint ndatac = stream.ReadUInt32();
		RectangleF[] rects = stream.ReadRectangleArray(floats, (int) ndatac);
		
		for (i = 0; i < rects.Length; i++)
		{
			emfrenderer.jwj(rects[i]);
		}
	}

	/// <summary> Parse a EMF+ DrawString record.
	/// 
	/// </summary>
	private void parseEmfPlusDrawstring()
	{
		var flags = stream.ReadUInt16();
		bool brush = (flags >> 15) > 0;
		int fontObjectId = (flags & 0xFF); // FontId is 0-255, brush = 1 for brush color or 0 for brush id
		System.Drawing.Font f = (System.Drawing.Font) (GetObjectTable()[fontObjectId]);
		
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		if (brush)
		{
			Color brushColor = stream.ReadColor();
		}
		else
		{
			var brushObjectId = stream.ReadInt32(); // brush
			var brushObject = (Brush) (GetObjectTable()[brushObjectId]);
		}

		var foreid = stream.ReadInt32();
		StringFormat sf = (StringFormat) (GetObjectTable()[foreid]);

		var numberStrings = stream.ReadUInt32(); // length of string
		stream.ReadRawRectangleF(); // RectF
		checkCount(numberStrings, 2);
		// 2 bytes unicode text.
		string drawString = System.Text.Encoding.Unicode.GetString(stream.ReadBytes(2 * (int) numberStrings));
	}

	/// <summary> Parse EMF+ FillClosedCurve 
	/// 
	/// </summary>
	private void parseEmfPlusFillClosedCurve()
	{
		var flags = stream.ReadUInt16();
		bool c2 = (flags & 0x8000) >> 15 > 0;
		bool compress = (flags & 0x4000) >> 14 > 0;
		bool g2 = (flags & 0x0800) >> 11 > 0;
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // dataSize
		Brush brush;
		if (c2)
		{
			Color argbcolor = stream.ReadColor();
			brush = new SolidBrush(argbcolor);
		}
		else
		{
			int brushObjectId = stream.ReadInt32();
			brush = (Brush) (GetObjectTable()[(object) brushObjectId]);
		}
		stream.ReadSingle(); // tension
		uint no3 = stream.ReadUInt32(); // numpair
		stream.ReadPointArray(g2, compress, (int) no3);
		Log(StringTable.GetString2(-231350500));
	}

	/// <summary> Parse EMF+ FillEllipse
	/// 
	/// </summary>
	private void parseEmfPlusFillEllipse()
	{
		var a_flags = stream.ReadUInt16();
		var c2 = (a_flags & 0x8000) >> 15 > 0;
		bool basestuff = (a_flags & 0x4000) >> 14 > 0;
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		Brush brush;
		if (c2)
		{
			Color colorbrsuh = stream.ReadColor();
			brush = new SolidBrush(colorbrsuh);
		} else {
			var jawabzzyo = stream.ReadInt32();
			brush = (Brush) GetObjectTable()[jawabzzyo];
		}

		RectangleF rect = stream.ReadRectangleF(basestuff);
		emfrenderer.jwl(rect);
	}





	/// <summary> Parse EMF+ FillPath.
	/// 
	/// </summary>
	private void parseEmfPlusFillPath()
	{
		var flags = stream.ReadUInt16();
		var c2 = (flags & 0x8000) >> 15 > 0;
		var objectid = (flags & 0xFF);
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		Brush brush;
		if (c2)
		{
			Color colorInARGB = stream.ReadColor();
			brush = new SolidBrush(colorInARGB);
		}
		else
		{
			var brushid = stream.ReadInt32();
			brush = (Brush)(GetObjectTable()[(object)brushid]);
		}

		var graphicsPath = (GraphicsPath)GetObjectTable()[(object)objectid];
		ShapeGeometry path = PathConverter.Convert(graphicsPath);
		if (emfrenderer.jwk().GetDocument() != null)
		{
			path.SetTransform(emfrenderer.jwk().GetDocument().ymm());
		}
		path.SetGeometryTarget(BrushConverter.FromBrush(brush));
		emfrenderer.jwk().Add2(path);
	}

	/// <summary> Parse EMF+ FillPie.
	/// 
	/// </summary>
	private void parseEmfPlusFillPie()
	{
		var flags = stream.ReadUInt16();
		var c2 = (flags & 0x8000) >> 15 > 0; // Argbcolor
		var c3 = (flags & 0x4000) >> 14 > 0; // compressedpoints
		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		Brush brush;
		if (c2)
		{
			// colorARGB is written.
			Color jahwab = stream.ReadColor();
			brush = new SolidBrush(jahwab);
		}
		else
		{
			// brushid is written, get brush.
			int jahwa = stream.ReadInt32();
			brush = (Brush) (GetObjectTable()[(object) jahwa]);
		}
		var startAngle = stream.ReadSingle();
		var sweepAngle = stream.ReadSingle();
		var rect = stream.ReadRectangleF(c3);
		emfrenderer.jwl(rect, startAngle, sweepAngle);
	}

	/// <summary> Parse EMF+ FillPolygon.
	/// 
	/// </summary>
	private void parseEmfPlusFillPolygon()
	{
		var flags = stream.ReadUInt16(); // flags
		var c2 = (flags & 0x8000) >> 15 > 0;
		var pointTypeFlag = (flags & 0x4000) >> 14 > 0;
		var shorPointTypeFlag = (flags & 0x0800) >> 11 > 0;

		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		Brush brush;
		if (c2)
		{
			Color foocolorARGB = stream.ReadColor();
			brush = new SolidBrush(foocolorARGB);
		}
		else
		{
			var brushid = stream.ReadInt32();
			brush = (Brush) (GetObjectTable()[(object) brushid]);
		}

		var npoints = stream.ReadUInt32(); // points
		PointF[] points = stream.ReadPointArray(shorPointTypeFlag, pointTypeFlag, (int) npoints);
		
		emfrenderer.jwj(points);
	}

	/// <summary> Parse EMF+ FillRects.
	/// 
	/// </summary>
	private void parseEmfPlusFillRects()
	{
		var flags = stream.ReadUInt16();
		bool c2 = (flags & 0x8000) >> 15 > 0;   // color instead of brush id
		bool c3 = (flags & 0x4000) >> 14 > 0;   // compressed

		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize

		Brush brush;
		if (c2)
		{
			Color argbcolor = stream.ReadColor();
			brush = new SolidBrush(argbcolor);
		}
		else
		{
			int brushObjectId = stream.ReadInt32();
			brush = (Brush) (GetObjectTable()[(object) brushObjectId]);
		}

		uint nDataCount = stream.ReadUInt32();
		var rects = stream.ReadRectangleArray(c3, (int) nDataCount);
		foreach (var wradd in rects)
		{
			var obbosoezt = new RectangleF(wradd.X/96.0f, wradd.Y/96.0f, wradd.Width/96.0f, wradd.Height/96.0f);
			ShapeGeometry get = ShapeGeometry.FromRectangle(obbosoezt);
			get.SetTransform(emfrenderer.jwk().GetDocument().ymm());
			get.SetGeometryTarget(BrushConverter.FromBrush(brush));
			emfrenderer.jwk().Add2(get);
		}
	}

	/// <summary> Parse EMF+ FillRegion.
	/// 
	/// </summary>
	private void parseEmfPlusFillRegion()
	{
		var flags = stream.ReadUInt16();
		var c2 = (flags & 0x8000) >> 15 > 0;
		int regionobid = (flags & 0xFF);

		stream.ReadUInt32(); // size
		stream.ReadUInt32(); // datasize
		Brush brush;
		if (c2)
		{
			Color argbsucks = stream.ReadColor();
			brush = new SolidBrush(argbsucks);
		}
		else
		{
			var jawa6 = stream.ReadInt32();
			brush = (Brush) (GetObjectTable()[(object) jawa6]);
		}

		var region = (Region)GetObjectTable()[(object)regionobid];

		Log(StringTable.GetString2(-231350303));
	}

	/// <summary> Parse EMF+ Object
	/// 
	/// </summary>
	private void parseEmfPlusObject()
	{
		object obj;

		var flags = stream.ReadUInt16();
		bool isDataContinued = (flags >> 15) > 0;
		int objectid = flags & 0xFF;

		ObjectKind2 objecttype = (ObjectKind2) ((flags >> 8) & 0x7F);
		stream.ReadUInt32();// size
		int totaldatasize;
		int chunksize;

		if (isDataContinued)
		{
			totaldatasize = stream.ReadInt32();// total data size
			chunksize = stream.ReadInt32(); // chunksize
			
			totaldatasize -= 4;
			
			if (emfplus.GetLayer() == null)
			{
				emfplus.SetLayer(new ByteBuffer2(chunksize));
			}
			
			// store the chunk data; if it is not complete yet, wait for the next record
			if (!emfplus.GetLayer().ReadFrom(totaldatasize, stream))
			{
				return ;
			}
		}
		else
		{
			totaldatasize = stream.ReadInt32(); // total data size
			chunksize = totaldatasize;
		}
		
		// read from the collected chunk data when it is complete
		BinaryShapeReader2 earlierbuf = stream;
		MemoryStream smallgermanmemorystream;
		if (emfplus.GetLayer() != null && emfplus.GetLayer().IsFull())
		{
			smallgermanmemorystream = new MemoryStream(emfplus.GetLayer().GetBytes()); 
			stream = new BinaryShapeReader2(smallgermanmemorystream);
		}
		
		obj = null;
		// we have all the data, now process it..
		switch (objecttype)
		{
			
			case ObjectKind2.ObjectTypeBrush: 
				obj = parseEmfPlusBrush(chunksize);
				break;
			
			case ObjectKind2.ObjectTypeCustomLineCap:
				obj = parseEmfPlusCustomLineCapData();
				break;
			
			case ObjectKind2.ObjectTypeFont:
				obj = parseEmfPlusFont();
				break;
			
			case ObjectKind2.ObjectTypeImage:
				obj = parseEmfPlusImage(chunksize);
				break;
			
			case ObjectKind2.ObjectTypeImageAttributes:
				obj = parseEmfPlusImageAttributes();
				break;
			
			case ObjectKind2.ObjectTypePath:
				obj = parseEmfPlusPath();
				break;
			
			case ObjectKind2.ObjectTypePen:
				obj = parseEmfPlusPen(chunksize);
				break;
			
			case ObjectKind2.ObjectTypeRegion:
				obj = parseEmfPlusRegion();
				break;
			
			case ObjectKind2.ObjectTypeStringFormat:
				obj = parseEmfPlusStringFormat();
				break;
		}
		
		// store the object into the object table
		this.GetObjectTable()[objectid] = obj;
		
		// switch back to the original stream and reset the chunk
		if (emfplus.GetLayer() != null && emfplus.GetLayer().IsFull())
		{
			stream = earlierbuf;
			
			emfplus.SetLayer(null);
		}
	}


	/// <summary> Parse EMF+ SerializableObject.
	/// 
	/// </summary>
	private void parseEmfPlusSerializableObject()
	{
		Log(StringTable.GetString2(-231350327));
	}

	/// <summary> Parse EMF+ Restore.
	/// 
	/// </summary>
	private void parseEmfPlusRestore()
	{
		stream.ReadUInt16();
		stream.ReadInt32(); // size
		stream.ReadInt32();
		stream.ReadInt32();
		emfrenderer.jwx();
	}

	/// <summary> Parse EMF+ Save.
	/// 
	/// </summary>
	private void parseEmfPlusSave()
	{
		stream.ReadUInt16(); // flags
		stream.ReadInt32(); // size: 12 bytes
		stream.ReadInt32(); // datasize
		stream.ReadInt32(); // stack index
		emfrenderer.jww();
	}

	/// <summary> Parse EMF+ MultiplyWorldTransform.
	/// 
	/// </summary>
	private void parseEmfPlusMultiplyWorldTransform()
	{
		var a_flags = stream.ReadUInt16(); // flags
		var maord = (a_flags & 0x2000) >> 13 > 0; // Append or Prepend the type of multiplication to apply.
		
		MatrixOrder matrixOrder = (MatrixOrder) ((maord)?1:0);

		stream.ReadInt32(); // size
		stream.ReadInt32();
		Matrix nepew = stream.ReadMatrix2();
		
		TransformMatrix mylatemyMatrix = MatrixFormatter.FromMatrix(nepew);
		neercraftTransform = emfrenderer.jwk().GetDocument();
		if (neercraftTransform != null)
			neercraftTransform.yme(mylatemyMatrix, matrixOrder); // Apply it against the current WorldTransform.
	}

	/// <summary> Parse EMF+ ResetWorldTransform.
	/// 
	/// </summary>
	private void parseEmfPlusResetWorldTransform()
	{
		stream.ReadUInt16();
		stream.ReadInt32();
		stream.ReadInt32();
		emfrenderer.jwk().acoq(new TransformMatrix());
	}

	/// <summary> Parse EMF+ RotateWorldTransform.
	/// 
	/// </summary>
	private void parseEmfPlusRotateWorldTransform()
	{
		var flags = stream.ReadUInt16();

		// Append = 1; Prepend = 0;
		var mordad = (flags & 0x2000) >> 13 > 0; // Append or Prepend the type of multiplication to apply.
		
		MatrixOrder matrixOrder = (MatrixOrder) ((mordad)?1:0);

		stream.ReadInt32(); // size
		stream.ReadInt32();
		var angle = stream.ReadSingle();
		emfrenderer.jwk().GetDocument().yme(angle, matrixOrder);
	}

	/// <summary> Parse EMF+ ScaleWorldTransform.
	/// 
	/// </summary>
	private void parseEmfPlusScaleWorldTransform()
	{
		var flags = stream.ReadUInt16(); // flags
		var mord = (flags & 0x2000) >> 13 > 0; // Append or Prepend the type of multiplication to apply.

		var matrixOrder = (MatrixOrder)((mord) ? 1 : 0);

		stream.ReadInt32(); // size
		stream.ReadInt32();
		var x1 = stream.ReadSingle();
		var y1 = stream.ReadSingle();
		emfrenderer.jwk().GetDocument().yme(x1, y1, matrixOrder);
	}

	/// <summary> Parse EMF+ SetWorldTransform 
	/// 
	/// </summary>
	private void parseEmfPlusSetWorldTransform()
	{
		stream.ReadUInt16(); // flags
		stream.ReadInt32(); // size
		stream.ReadInt32(); // datasize

		// ok now, we get the matrix.
		Matrix inpxTransformMatrix = stream.ReadMatrix2();

		MatrixFormatter.FromMatrix(inpxTransformMatrix);
		// set the world transform; the translation is converted from pixels to points
		emfrenderer.jwk().acoq(new TransformMatrix(
			inpxTransformMatrix.Elements[0],    // m00 X scale point
			inpxTransformMatrix.Elements[1],    // m10 X shear point
			inpxTransformMatrix.Elements[2],    // m01 Y shear point
			inpxTransformMatrix.Elements[3],    // m11 Y scale point
			inpxTransformMatrix.Elements[4] / 96f * 72.0f,  // m02 X translate point (converted to points @ 72dpi)
			inpxTransformMatrix.Elements[5] / 96f * 72.0f));// m12 Y translate point (converted to points @ 72dpi)
		Matrix pway = new Matrix(
			inpxTransformMatrix.Elements[0],    // X scale point
			inpxTransformMatrix.Elements[1],    // X shear point
			inpxTransformMatrix.Elements[2],	// Y shear point
			inpxTransformMatrix.Elements[3],    // Y scale point
			inpxTransformMatrix.Elements[4] / 96f,	// X translate point
			inpxTransformMatrix.Elements[5] / 96f);	// Y translate point
		emfrenderer.vdu().ote(pway);
	}





	/// <summary> Parse EMF+ TranslateWorldTransform 
	/// 
	/// </summary>
	private void parseEmfPlusTranslateWorldTransform()
	{
		// Append = 1; Prepend = 0;
		var a_flags = stream.ReadUInt16();
		var mord5 = (a_flags & 0x2000) >> 13 > 0; // Append or Prepend the type of multiplication to apply.

		var matrixOrder = (MatrixOrder)((mord5) ? 1 : 0);

		stream.ReadInt32(); // size
		stream.ReadInt32();

		var dx = stream.ReadSingle();
		var dy = stream.ReadSingle();

		emfrenderer.jwk().GetDocument().ymf(dx, dy, matrixOrder);
	}

	/// <summary> Parse EMF+ SetPageTransform; the page scale is not applied.
	/// </summary>
	private void parseEmfPlusSetPageTransform()
	{
		stream.ReadUInt16();
		stream.ReadUInt32();
		stream.ReadUInt32();

		stream.ReadSingle();
	}

	internal static void Log(string st)
	{
	}

	// a count of elements must fit into the data left in the stream.
	private void checkCount(long count, long elementSize)
	{
		long remaining = stream.BaseStream.Length - stream.BaseStream.Position;
		if (count < 0 || elementSize < 0 || (count > 0 && elementSize > remaining / count))
		{
			throw new InvalidDataException();
		}
	}
}
