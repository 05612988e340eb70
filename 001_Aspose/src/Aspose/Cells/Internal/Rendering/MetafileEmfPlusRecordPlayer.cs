/*
 * Replays the EMF+ records held in one EMF comment record onto a GarmenixGraphics surface. Play
 * reads the comment header, then walks the records up to the end of the comment data and
 * dispatches each one on its type to a handler. Each handler reads that record's fields from the
 * shared reader and then issues drawing, transform or state calls. Object records decode brushes,
 * pens, fonts, images, paths and string formats into the context's slot table. Later drawing
 * records fetch those objects by slot number, so an object must be defined before a record that
 * uses it. An object split over several records is gathered in the context's PartialsData and
 * decoded from a temporary reader once it is complete, and two flags report whether playback last
 * met a GetDC or an EndOfFile record.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
	using Font = System.Drawing.Font;

	/// <summary>
	/// EmfPlusレコードを再生します。
	/// </summary>
	internal class MetafileEmfPlusRecordPlayer
	{
		#region fileld

		/// <summary>
		/// Shared playback state: the slot table of decoded objects, the buffer for split objects
		/// and the metafile whose bounds EmfPlusClear uses.
		/// </summary>
		private MetafileContext				mContext;
		/// <summary>
		/// Every drawing, clip, transform and save/restore call goes to this surface.
		/// </summary>
		private GarmenixGraphics					mGraphics;
		/// <summary>
		/// EmfPlusObject replaces this reader for a while with one over a reassembled buffer, so
		/// handlers must read through RecordReader and never keep their own reference to it.
		/// </summary>
		private MetafileEmfPlusRecordReader	mReader;
		/// <summary>
		/// Play clears this before each record and only EmfPlusGetDC sets it, so it is true only
		/// when the last record dispatched was GetDC.
		/// </summary>
		private bool						mIsTerminatedByGetDC;
		/// <summary>
		/// Set by EmfPlusEndOfFile and never cleared by Play, so it stays true once an end-of-file
		/// record has been seen.
		/// </summary>
		private bool						mIsTerminatedByEof;

		#endregion

		internal MetafileEmfPlusRecordPlayer(MetafileContext context, MetafileEmfPlusRecordReader reader, GarmenixGraphics graphics)
		{
			mContext   = context;
			mReader    = reader;
			mGraphics  = graphics;
			mIsTerminatedByGetDC = false;
            mIsTerminatedByEof = false;
		}
		
		#region property

		/// <summary>
		/// Keys are slot numbers taken from the low byte of a record's flags. The table lives in
		/// the context, so objects defined in one Play call are still there for later calls made
		/// with the same context.
		/// </summary>
		internal Hashtable GdiPlusObjects
		{
			get{ return mContext.GdiPlusObjects; }
		}

		/// <summary>
		/// Returns whatever reader is current, which is the temporary buffer reader while a
		/// reassembled object is being decoded.
		/// </summary>
		internal MetafileEmfPlusRecordReader RecordReader
		{
			get{ return mReader; }
		}

		internal bool IsTerminatedByGetDC
		{
			get{ return mIsTerminatedByGetDC; }
		}

		internal bool IsTerminatedByEof
		{
			get{ return mIsTerminatedByEof; }
		}

		#endregion

		#region method

        
		/// <summary>
		/// Expects the reader to sit on the comment's data-size field, followed by the comment
		/// type. Every record is read as a 2-byte type, 2-byte flags, 4-byte size and 4-byte data
		/// size, then its payload.
		/// </summary>
		internal void Play()
		{
			uint dataSize = RecordReader.ReadUInt32();

			EMFCommentRecordType commentType = (EMFCommentRecordType) RecordReader.ReadUInt32();

			// The data size counts the 4-byte comment type already read. For example, with
			// dataSize 100 and the position at P after both reads, the records end at P + 96.
			long endFlag = RecordReader.BaseStream.Position + dataSize - 4;

			while (RecordReader.BaseStream.Position < endFlag)
			{
				// Kept so the reader can be forced to the next record after the handler, however
				// many bytes the handler read.
				long recordStartPos = RecordReader.BaseStream.Position;
        
				EMFPlusRecordType recordType = (EMFPlusRecordType) RecordReader.ReadUInt16();
				ushort recordFlag = RecordReader.ReadUInt16();
				uint recordSize = RecordReader.ReadUInt32();

				// A zero size would never move the reader forward and would loop forever, so the
				// rest of the comment is skipped instead.
				if (recordSize == 0)
				{
					RecordReader.BaseStream.Position = endFlag;
					break;
				}

				// Rewinds over the flags and size just peeked (2 + 4 bytes) but not over the type.
				// Each handler therefore starts at the flags field and reads flags, size and data
				// size itself.
				RecordReader.BaseStream.Position = RecordReader.BaseStream.Position - 6;

				// Cleared for every record, so the flag only reflects the record handled last.
				mIsTerminatedByGetDC = false;

				switch (recordType)
				{
					case EMFPlusRecordType.EmfPlusOffsetClip:
						EmfPlusOffsetClip();
						break;
					case EMFPlusRecordType.EmfPlusResetClip:
						EmfPlusResetClip();
						break;
					case EMFPlusRecordType.EmfPlusSetClipPath:
						EmfPlusSetClipPath();
						break;
					case EMFPlusRecordType.EmfPlusSetClipRect:
						EmfPlusSetClipRect();
						break;
					case EMFPlusRecordType.EmfPlusSetClipRegion:
						EmfPlusSetClipRegion();
						break;
					case EMFPlusRecordType.EmfPlusComment:
						UnImplementationInfo(recordType.ToString());
						break;
					case EMFPlusRecordType.EmfPlusEndOfFile:
						EmfPlusEndOfFile();
						break;
					case EMFPlusRecordType.EmfPlusGetDC:
						EmfPlusGetDC();
						break;
					case EMFPlusRecordType.EmfPlusHeader:
						EmfPlusHeader();
						break;
					case EMFPlusRecordType.EmfPlusClear:
						EmfPlusClear();
						break;
					case EMFPlusRecordType.EmfPlusDrawArc:
						EmfPlusDrawArc();
						break;
					case EMFPlusRecordType.EmfPlusDrawBeziers:
						EmfPlusDrawBeziers();
						break;
					case EMFPlusRecordType.EmfPlusDrawClosedCurve:
						EmfPlusDrawClosedCurve();
						break;
					case EMFPlusRecordType.EmfPlusDrawCurve:
						EmfPlusDrawCurve();
						break;
					case EMFPlusRecordType.EmfPlusDrawDriverstring:
						EmfPlusDrawDriverString();
						break;
					case EMFPlusRecordType.EmfPlusDrawEllipse:
						EmfPlusDrawEllipse();
						break;
					case EMFPlusRecordType.EmfPlusDrawImage:
						EmfPlusDrawImage();
						break;
					case EMFPlusRecordType.EmfPlusDrawImagePoints:
						EmfPlusDrawImagePoints();
						break;
					case EMFPlusRecordType.EmfPlusDrawLines:
						EmfPlusDrawLines();
						break;
					case EMFPlusRecordType.EmfPlusDrawPath:
						EmfPlusDrawPath();
						break;
					case EMFPlusRecordType.EmfPlusDrawPie:
						EmfPlusDrawPie();
						break;
					case EMFPlusRecordType.EmfPlusDrawRects:
						EmfPlusDrawRects();
						break;
					case EMFPlusRecordType.EmfPlusDrawstring:
						EmfPlusDrawString();
						break;
					case EMFPlusRecordType.EmfPlusFillClosedCurve:
						EmfPlusFillClosedCurve();
						break;
					case EMFPlusRecordType.EmfPlusFillEllipse:
						EmfPlusFillEllipse();
						break;
					case EMFPlusRecordType.EmfPlusFillPath:
						EmfPlusFillPath();
						break;
					case EMFPlusRecordType.EmfPlusFillPie:
						EmfPlusFillPie();
						break;
					case EMFPlusRecordType.EmfPlusFillPolygon:
						EmfPlusFillPolygon();
						break;
					case EMFPlusRecordType.EmfPlusFillRects:
						EmfPlusFillRects();
						break;
					case EMFPlusRecordType.EmfPlusFillRegion:
						EmfPlusFillRegion();
						break;
					case EMFPlusRecordType.EmfPlusObject:
                        EmfPlusObject();
						break;
					case EMFPlusRecordType.EmfPlusSerializableObject:
						EmfPlusSerializableObject();
						break;
					// These rendering-hint records have no effect on playback; the seek after the
					// switch skips their payloads.
					case EMFPlusRecordType.EmfPlusSetRenderingOrigin:
					case EMFPlusRecordType.EmfPlusSetAntiAliasMode:
					case EMFPlusRecordType.EmfPlusSetTextRenderingHint:
					case EMFPlusRecordType.EmfPlusSetTextContrast:
					case EMFPlusRecordType.EmfPlusSetInterpolationMode:
					case EMFPlusRecordType.EmfPlusSetPixelOffsetMode:
					case EMFPlusRecordType.EmfPlusSetCompositingMode:
					case EMFPlusRecordType.EmfPlusSetCompositingQuality:
						break;
					case EMFPlusRecordType.EmfPlusBeginContainer:
						UnImplementationInfo(recordType.ToString());
						break;
					case EMFPlusRecordType.EmfPlusBeginContainerNoParams:
						UnImplementationInfo(recordType.ToString());
						break;
					case EMFPlusRecordType.EmfPlusEndContainer:
						UnImplementationInfo(recordType.ToString());
						break;
					case EMFPlusRecordType.EmfPlusRestore:
						EmfPlusRestore();
						break;
					case EMFPlusRecordType.EmfPlusSave:
						EmfPlusSave();
						break;
					case EMFPlusRecordType.EmfPlusSetTSGraphics:
					case EMFPlusRecordType.EmfPlusSetTSClip:
						UnImplementationInfo(recordType.ToString());
						break;
					case EMFPlusRecordType.EmfPlusMultiplyWorldTransform:
						EmfPlusMultiplyWorldTransform();
						break;
					case EMFPlusRecordType.EmfPlusResetWorldTransform:
						EmfPlusResetWorldTransform();
						break;
					case EMFPlusRecordType.EmfPlusRotateWorldTransform:
						EmfPlusRotateWorldTransform();
						break;
					case EMFPlusRecordType.EmfPlusScaleWorldTransform:
						EmfPlusScaleWorldTransform();
						break;
					case EMFPlusRecordType.EmfPlusSetPageTransform:
						EmfPlusSetPageTransform();
						break;
					case EMFPlusRecordType.EmfPlusSetWorldTransform:
						EmfPlusSetWorldTransform();
						break;
					case EMFPlusRecordType.EmfPlusTranslateWorldTransform:
						EmfPlusTranslateWorldTransform();
						break;
					case EMFPlusRecordType.EmfPlusMultiFormatStart:
					case EMFPlusRecordType.EmfPlusMultiFormatSection:
					case EMFPlusRecordType.EmfPlusMultiFormatEnd:
					case EMFPlusRecordType.EmfPlusStrokeFillPath:
						UnImplementationInfo(recordType.ToString());
						break;
					default:
						UnImplementationInfo(recordType.ToString());
						break;

				}

				// Aligns the reader to the next record whatever the handler consumed. For example,
				// a record at 1000 with size 28 always leads to 1028, even when a handler read
				// only part of it.
				RecordReader.BaseStream.Position = recordStartPos + recordSize;
			}
		}

		#region LogicalObject

        
		/// <summary>
		/// dataSize is the byte length of the whole brush object. The 8 bytes of version and type
		/// are taken off so that a textured brush knows how many bytes its image takes. Unknown
		/// brush types return null.
		/// </summary>
		private Brush EmfPlusBrushObject(int dataSize)
		{
			RecordReader.ReadBytes(4);		// version

			GdiBrushType gdiBrushType = (GdiBrushType) RecordReader.ReadUInt32();
        
			dataSize -= 8;

			Brush brush = null;

			switch (gdiBrushType)
			{
				case GdiBrushType.Solid:
					Color color   = RecordReader.ReadPlusARGB();
					brush = new SolidBrush(color);
					break;

				case GdiBrushType.Hatch:
					// Hatch brushes store the style as a 32-bit value, then the foreground and
					// background ARGB colors in that order.
					HatchStyle hatchStyle = (HatchStyle) RecordReader.ReadUInt32();	
					Color foreColor = RecordReader.ReadPlusARGB();
					Color backColor = RecordReader.ReadPlusARGB();
					brush = new GarmenixHatchBrush(hatchStyle, foreColor, backColor);
					break;

				case GdiBrushType.Textured:
                    //GarmenixTextureBrushに
					brush = EmfPlusTextureBrushData(dataSize);
					break;

				case GdiBrushType.PathGradient:
					brush = EmfPlusPathGradientBrushData();
					break;

				case GdiBrushType.LinearGradient:
					brush = EmfPlusLinearGradientBrushData();
					break;
			}

			return brush;
		}

		/// <summary>
		/// After the 4-byte version, the type decides the layout. AdjustableArrow reads the arrow
		/// fields, and any other value reads the generic custom-cap data with its optional paths.
		/// </summary>
		private CustomLineCap EmfPlusCustomLineCapObject()
		{
			RecordReader.ReadBytes(4);

			EmfPlusCustomLineCapDataType capType = (EmfPlusCustomLineCapDataType) RecordReader.ReadInt32();

			CustomLineCap lineCap = null;

			if (capType == EmfPlusCustomLineCapDataType.AdjustableArrow)
			{
				lineCap = EmfPlusCustomLineCapArrowData();
			}
			else
			{
				lineCap = EmfPlusCustomLineCapData();
			}

			return lineCap;
		}

		/// <summary>
		/// Layout: version, em size, unit, style flags, a reserved 32-bit field, the name length in
		/// UTF-16 characters, then the name.
		/// </summary>
		private Font EmfPlusFontObject()
		{
			RecordReader.ReadBytes(4);

			float emSize  = RecordReader.ReadSingle();

			GraphicsUnit graphicsUnit = (GraphicsUnit) RecordReader.ReadUInt32();

			FontStyle fontStyle = (FontStyle) RecordReader.ReadInt32();
        
			RecordReader.ReadUInt32();      // Reserved

			uint length = RecordReader.ReadUInt32();

			// The length counts characters, not bytes. A name such as "Arial" has length 5, so 10
			// bytes are read.
			string fontName = Encoding.Unicode.GetString(RecordReader.ReadBytes(2 * (int) length));

			Font font = new Font(fontName, emSize, fontStyle, graphicsUnit);

			return font;
		}

		/// <summary>
		/// Returns encoded bytes rather than an Image, so drawing records can pass the bytes to the
		/// graphics surface and check the image type. Types other than Metafile and Bitmap give
		/// null.
		/// </summary>
		private byte[] EmfPlusImageObject(int dataSize)
		{
			RecordReader.ReadBytes(4);		// version

			EmfPlusImageDataType imageType = (EmfPlusImageDataType) RecordReader.ReadUInt32();

			// Removes the version and type fields, so the metafile and bitmap readers get the
			// exact payload length.
			dataSize -= 8;

			byte[] buff=null;

			if (imageType == EmfPlusImageDataType.Metafile)
			{
				buff = EmfPlusMetafile(dataSize);
			}
			else if (imageType == EmfPlusImageDataType.Bitmap)
			{
				buff = EmfPlusBitmap(dataSize);
			}
			return buff;
		}

		/// <summary>
		/// Reads the fixed image-attributes layout (version, reserved, wrap mode, clamp color,
		/// clamp flag, reserved) to move past it, and returns null, so EmfPlusObject stores null in
		/// that slot.
		/// </summary>
		private ImageAttributes EmfPlusImageAttributesObject()
		{
			RecordReader.ReadBytes(4);		// version
			RecordReader.ReadBytes(4);		// Reserved
			WrapMode wrapMode = (WrapMode) RecordReader.ReadUInt32();;
			Color clampColor = RecordReader.ReadPlusARGB();
			int objectClamp = RecordReader.ReadInt32();;
			RecordReader.ReadBytes(4);		// Reserved
			ImageAttributes imageAttributes = null;
			return imageAttributes;
		}

		/// <summary>
		/// Layout: version, point count, a 16-bit flags field and 16 reserved bits, the points,
		/// then one type entry per point.
		/// </summary>
		private GraphicsPath EmfPlusPathObject()
		{
			RecordReader.ReadBytes(4);

			int pathPointCount = RecordReader.ReadInt32();
        
			ushort pathPointFlags = RecordReader.ReadUInt16();
			RecordReader.ReadInt16();

			// Each mask-and-shift is just a test of one bit: bit 11, bit 14 and bit 12. The first
			// two are passed to ReadPlusPointsData in that order.
			bool isCompress = (pathPointFlags & 0x800) >> 11 > 0;
			bool isInt16 = (pathPointFlags & 0x4000) >> 14 > 0;
			bool isRLE = (pathPointFlags & 0x1000) >> 12 > 0;

			PointF[] points = RecordReader.ReadPlusPointsData(isCompress, isInt16, pathPointCount);

			// Holds one type per point. GraphicsPath needs the point and type arrays to have the
			// same length.
			byte[] pathPointTypes = new byte[pathPointCount];
        
			for (int i = 0; i < pathPointCount; i ++)
			{
				if (isRLE)
					pathPointTypes[i] = (byte) EmfPlusPathPointTypeRLE();
				else
					pathPointTypes[i] = (byte) EmfPlusPathPointType();
			}

			GraphicsPath path = new GraphicsPath(points, pathPointTypes);

			return path;
		}

		/// <summary>
		/// start is taken before any field is read. The bytes used by the pen's own fields can then
		/// be taken off dataSize before the trailing brush object is decoded.
		/// </summary>
		private GarmenixPen EmfPlusPenObject(int dataSize)
		{
			long start = RecordReader.BaseStream.Position;
			RecordReader.ReadBytes(4);					// version
			RecordReader.ReadBytes(4);					// Reserved
			EmfPlusPenDataFlags penDataFlags = (EmfPlusPenDataFlags) RecordReader.ReadUInt32();;
			GraphicsUnit penUnit = (GraphicsUnit) RecordReader.ReadUInt32();
			float penWidth = RecordReader.ReadSingle();
			Matrix transformationMatrix = null;
			// Each flag bit means its field is present. The fields follow in this exact order of
			// tests, so reordering these blocks would shift every later read.
			if ((penDataFlags & EmfPlusPenDataFlags.Transform) == EmfPlusPenDataFlags.Transform)
			{
				transformationMatrix = RecordReader.ReadPlusTransformMatrix();
			}
			LineCap startCap = LineCap.Flat;
			if ((penDataFlags & EmfPlusPenDataFlags.StartCap) == EmfPlusPenDataFlags.StartCap)
			{
				startCap = (LineCap) RecordReader.ReadInt32();
			}
			LineCap endCap = LineCap.Flat;
			if ((penDataFlags & EmfPlusPenDataFlags.EndCap) == EmfPlusPenDataFlags.EndCap)
			{
				endCap = (LineCap) RecordReader.ReadInt32();
			}
			LineJoin lineJoin = LineJoin.Miter;
			if ((penDataFlags & EmfPlusPenDataFlags.Join) == EmfPlusPenDataFlags.Join)
			{
				lineJoin = (LineJoin) RecordReader.ReadInt32();;
			}
			// Placeholder only; it is applied to the pen just when the MiterLimit flag was set and
			// the value was read.
			float miterLimit = -1;
			if ((penDataFlags & EmfPlusPenDataFlags.MiterLimit) == EmfPlusPenDataFlags.MiterLimit)
			{
				miterLimit = RecordReader.ReadSingle();
			}
			DashStyle dashStyle = DashStyle.Solid;
			if ((penDataFlags & EmfPlusPenDataFlags.LineStyle) == EmfPlusPenDataFlags.LineStyle)
			{
				dashStyle = (DashStyle) RecordReader.ReadInt32();;
			}
			DashCap dashCap = DashCap.Flat;
			if ((penDataFlags & EmfPlusPenDataFlags.DashedLineCap) == EmfPlusPenDataFlags.DashedLineCap)
			{
				dashCap = (DashCap) RecordReader.ReadInt32();;
			}
			float dashOffset = 0;
			if ((penDataFlags & EmfPlusPenDataFlags.DashedLineOffset) == EmfPlusPenDataFlags.DashedLineOffset)
			{
				dashOffset = RecordReader.ReadSingle();
			}
			float[] dashedLineData = null;
			if ((penDataFlags & EmfPlusPenDataFlags.DashedLine) == EmfPlusPenDataFlags.DashedLine)
			{
				// A count followed by that many floats. With the DashedLine flag, a count of 4
				// reads 16 bytes of dash lengths.
				int dashedLineDataCount = RecordReader.ReadInt32();
				dashedLineData = new float[dashedLineDataCount];
				for (int i = 0; i < dashedLineDataCount; i++)
				{
					dashedLineData[i] = RecordReader.ReadSingle();;
				}
			}
			PenAlignment penAlignment = PenAlignment.Center;
			if ((penDataFlags & EmfPlusPenDataFlags.NonCenter) == EmfPlusPenDataFlags.NonCenter)
			{
				penAlignment = (PenAlignment) RecordReader.ReadInt32();;
			}
			float[] compoundArray = null;
			if ((penDataFlags & EmfPlusPenDataFlags.CompoundLine) == EmfPlusPenDataFlags.CompoundLine)
			{
				int compoundArrayCount = RecordReader.ReadInt32();
				compoundArray = new float[compoundArrayCount];
				for (int i = 0; i < compoundArrayCount; i++)
				{
					compoundArray[i] = RecordReader.ReadSingle();
				}
			}
			CustomLineCap customStartCap = null;
			if ((penDataFlags & EmfPlusPenDataFlags.CustomStartCap) == EmfPlusPenDataFlags.CustomStartCap)
			{
				// A 32-bit length comes before each custom cap. The cap object is decoded inline
				// from the current position.
				int customStartCapLength = RecordReader.ReadInt32();
				customStartCap = EmfPlusCustomLineCapObject();
			}
			CustomLineCap customEndCap = null;
			if ((penDataFlags & EmfPlusPenDataFlags.CustomEndCap) == EmfPlusPenDataFlags.CustomEndCap)
			{
				int customEndCapLength = RecordReader.ReadInt32();
				customEndCap = EmfPlusCustomLineCapObject();
			}
			// The brush takes whatever remains of the pen object. For example, with dataSize 60
			// and 32 bytes of pen fields read since start, the brush gets 28.
			Brush brush = EmfPlusBrushObject(dataSize - (int)(RecordReader.BaseStream.Position - start));

			// Only properties whose flag was set are assigned, so absent fields keep GarmenixPen's
			// defaults.
			GarmenixPen pen = new GarmenixPen(brush, penWidth);
			if ((penDataFlags & EmfPlusPenDataFlags.Transform) == EmfPlusPenDataFlags.Transform)
			{
				pen.Transform = transformationMatrix;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.StartCap) == EmfPlusPenDataFlags.StartCap)
			{
				pen.StartCap = startCap;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.EndCap) == EmfPlusPenDataFlags.EndCap)
			{
				pen.EndCap = endCap;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.Join) == EmfPlusPenDataFlags.Join)
			{
				pen.LineJoin = lineJoin;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.MiterLimit) == EmfPlusPenDataFlags.MiterLimit)
			{
				pen.MiterLimit = miterLimit;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.LineStyle) == EmfPlusPenDataFlags.LineStyle)
			{
				pen.DashStyle = dashStyle;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.DashedLineCap) == EmfPlusPenDataFlags.DashedLineCap)
			{
				pen.DashCap = dashCap;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.DashedLineOffset) == EmfPlusPenDataFlags.DashedLineOffset)
			{
				pen.DashOffset = dashOffset;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.DashedLine) == EmfPlusPenDataFlags.DashedLine)
			{
				pen.DashPattern = dashedLineData;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.NonCenter) == EmfPlusPenDataFlags.NonCenter)
			{
			}
			if ((penDataFlags & EmfPlusPenDataFlags.CompoundLine) == EmfPlusPenDataFlags.CompoundLine)
			{
				pen.CompoundArray = compoundArray;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.CustomStartCap) == EmfPlusPenDataFlags.CustomStartCap)
			{
				pen.CustomStartCap = customStartCap;
			}
			if ((penDataFlags & EmfPlusPenDataFlags.CustomEndCap) == EmfPlusPenDataFlags.CustomEndCap)
			{
				pen.CustomEndCap = customEndCap;
			}

			return pen;
		}

		private Region EmfPlusRegionObject()
		{
			RecordReader.ReadBytes(4);

			int regionNodeDataSize = RecordReader.ReadInt32();;

			UnImplementationInfo("EmfPlusRegionObject");

			Region region = null;

			return region;
		}

		/// <summary>
		/// Reads version, format flags, one skipped 32-bit field, then horizontal and vertical
		/// alignment. Any later fields in the object are left unread, and the seek in Play passes
		/// over them.
		/// </summary>
		private StringFormat EmfPlusStringFormatObject()
		{
			RecordReader.ReadBytes(4);

			StringFormatFlags stringFormatFlags = (StringFormatFlags) RecordReader.ReadUInt32();
			RecordReader.ReadBytes(4);
			StringAlignment stringAlignment = (StringAlignment) RecordReader.ReadUInt32();
			StringAlignment stringLineAlignment = (StringAlignment) RecordReader.ReadUInt32();

			StringFormat stringFormat = new StringFormat(stringFormatFlags);
			stringFormat.Alignment     = stringAlignment;
			stringFormat.LineAlignment = stringLineAlignment;

			return stringFormat;
		}

		/// <summary>
		/// The five header fields take 20 bytes, which are subtracted so that the Compressed branch
		/// reads exactly the encoded image that follows. Pixel data is turned into PNG bytes, and
		/// any other bitmap type gives null.
		/// </summary>
		private byte[] EmfPlusBitmap(int dataSize)
		{
			int width  = RecordReader.ReadInt32();
			int height = RecordReader.ReadInt32();
			int stride = RecordReader.ReadInt32();

			PixelFormat pixelFormat = (PixelFormat) RecordReader.ReadUInt32();

			EmfPlusBitmapDataType bitmapType = (EmfPlusBitmapDataType) RecordReader.ReadUInt32();

			dataSize  -= 20;
			byte[] buff=null;
			if (bitmapType == EmfPlusBitmapDataType.Pixel)
			{
				UnImplementationInfo("EmfPlusBitmapData");
				buff=EmfPlusBitmapData(width, height, stride, pixelFormat);
			}
			else if (bitmapType == EmfPlusBitmapDataType.Compressed)
			{
				buff=RecordReader.ReadBytes(dataSize);
			}


			return buff;
		}

		/// <summary>
		/// Turns raw pixel rows into PNG bytes so the result can be handled like any other encoded
		/// image.
		/// </summary>
		private byte[] EmfPlusBitmapData(int width, int height, int stride, PixelFormat pixelFormat)
		{
			// Indexed formats put a palette before the pixels: style flags, an entry count and
			// 4-byte ARGB entries. It is read here to move past it.
			if ((int) (pixelFormat & PixelFormat.Indexed) > 0)
			{
				EmfPlusPaletteStyleFlags paletteStyleFlags = (EmfPlusPaletteStyleFlags) RecordReader.ReadUInt32();;
				int paletteEntriesCount = RecordReader.ReadInt32();
				// Each entry takes 4 bytes, so a count larger than the remaining bytes divided by
				// 4 cannot be real data and is rejected before any allocation.
				if (paletteEntriesCount < 0 || paletteEntriesCount > RemainingBytes() / 4)
				{
					throw new InvalidDataException("EmfPlusBitmapData: invalid palette size");
				}
				Color[] palette = new Color[paletteEntriesCount];
				for (int i = 0; i < paletteEntriesCount; i++)
				{
					palette[i] = RecordReader.ReadPlusARGB();
				}
			}
			// System.Drawing pixel formats keep bits per pixel in bits 8 to 15. Format24bppRgb,
			// for example, gives 24.
			int bitsPerPixel = ((int) pixelFormat & 0xFF00) >> 8;
			if (width <= 0 || height <= 0 || bitsPerPixel <= 0)
			{
				throw new InvalidDataException("EmfPlusBitmapData: invalid bitmap size");
			}
			// Computed as a long so a huge width cannot overflow. Comparing with the remaining
			// bytes divided by height ensures height * scanWidth fits inside the data left in the
			// stream.
			long scanWidthLong = (long) bitsPerPixel * width / 8;
			if (scanWidthLong > RemainingBytes() / height)
			{
				throw new InvalidDataException("EmfPlusBitmapData: invalid bitmap size");
			}
			int scanWidth = (int) scanWidthLong;
			// The stride can be longer than the pixel bytes because of row padding. For example,
			// width 10 at 24 bpp gives a scan width of 30; with a stride of 32, two bytes are
			// skipped after each row.
			int strideDiff = stride - scanWidth;
			byte[] buff = new byte[height * scanWidth];
			// The first row in the stream is stored at the last row of buff, so the stream's row
			// order is reversed in the buffer.
			for (int ypos = height - 1; ypos >= 0; ypos--)
			{
				RecordReader.Read(buff, ypos * scanWidth, scanWidth);
				RecordReader.BaseStream.Seek(strideDiff, SeekOrigin.Current);
			}

			// The output is always 32-bit ARGB whatever the source format. The cases below decode
			// the source's byte order, which is blue, green, red and then alpha or padding.
			using (Bitmap image = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
			{
				int signedColor = 0;

                // Coding the alpha values of the original image may cause the bitmap to change, so a new format is created and used.
				switch (pixelFormat)
				{
					case PixelFormat.Format24bppRgb:
						for (int ypos = 0; ypos < height; ypos++)
						{
							for (int xpos = 0; xpos < width; xpos++)
							{
								int blue  = buff[signedColor++] & 0xFF;
								int green = buff[signedColor++] & 0xFF;
								int red   = buff[signedColor++] & 0xFF;
								image.SetPixel(xpos, ypos, Color.FromArgb(255, red, green, blue));
							}
						}
						break;

					case PixelFormat.Format32bppRgb:
						for (int ypos = 0; ypos < height; ypos++)
						{
							for (int xpos = 0; xpos < width; xpos++)
							{
								int blue  = buff[signedColor++] & 0xFF;
								int green = buff[signedColor++] & 0xFF;
								int red   = buff[signedColor++] & 0xFF;
								// Format32bppRgb has a fourth byte that is not alpha. It is
								// skipped, and every pixel is made fully opaque.
								++signedColor;
								image.SetPixel(xpos, ypos, Color.FromArgb(255, red, green, blue));
							}
						}
						break;

					case PixelFormat.Format32bppArgb:
						for (int ypos = 0; ypos < height; ypos++)
						{
							for (int xpos = 0; xpos < width; xpos++)
							{
								int blue  = buff[signedColor++] & 0xFF;
								int green = buff[signedColor++] & 0xFF;
								int red   = buff[signedColor++] & 0xFF;
								int alpha = buff[signedColor++] & 0xFF;
								image.SetPixel(xpos, ypos, Color.FromArgb(alpha, red, green, blue));
							}
						}
						break;
					// Other formats reach this point with the pixels left as the new bitmap
					// created them.
					default:
						UnImplementationInfo(
							"EmfPlusBitmapData: " + pixelFormat.ToString());
						break;
				}

				// Encoding to PNG gives drawing code ordinary image bytes, the same kind that the
				// Compressed branch returns.
				using (MemoryStream ms = new MemoryStream())
				{
					image.Save(ms, ImageFormat.Png);

					return ms.ToArray();
				}
			}
		}

		/// <summary>
		/// Layout: a count, then all count positions, then count ARGB colors. Positions come first
		/// as one block, not paired with colors.
		/// </summary>
		private ColorBlend EmfPlusBlendColors()
		{
			int count = RecordReader.ReadInt32();
			float[] positions = RecordReader.ReadSingleArray(count);
			Color[] colors    = new Color[count];
			
			for (int i = 0; i < count; i ++)
			{
				colors[i] = RecordReader.ReadPlusARGB();
			}

			ColorBlend colorBlend = new ColorBlend();
			colorBlend.Positions = positions;
			colorBlend.Colors    = colors;

			return colorBlend;
		}

		/// <summary>
		/// Layout: a count, then count positions and then count factors, each as a block of floats.
		/// </summary>
		private Blend EmfPlusBlendFactors()
		{
			int count = RecordReader.ReadInt32();
			float[] positions = RecordReader.ReadSingleArray(count);
			float[] factors   = RecordReader.ReadSingleArray(count);

			Blend blend = new Blend();
			blend.Positions = positions;
			blend.Factors   = factors;

			return blend;
		}

		/// <summary>
		/// After decoding, the position is set to start plus the declared size. The brush fields
		/// that follow are then read from the right offset even if the path decoder read a
		/// different number of bytes.
		/// </summary>
		private GraphicsPath EmfPlusBoundaryPathData()
		{
			int pathDataSize = RecordReader.ReadInt32();
			long start = RecordReader.BaseStream.Position;

			GraphicsPath path = EmfPlusPathObject();

			RecordReader.BaseStream.Position = start + pathDataSize;

			return path;
		}

		/// <summary>
		/// Reads a count and that many uncompressed float points, and builds one closed polygon
		/// from them.
		/// </summary>
		private GraphicsPath EmfPlusBoundaryPointData()
		{
			int pointCount = RecordReader.ReadInt32();

			PointF[] points = RecordReader.ReadPlusPointsData(false, false, pointCount);

			GraphicsPath path = new GraphicsPath();
			path.AddLines(points);
			path.CloseFigure();

			return path;
		}

		/// <summary>
		/// Reads the fixed arrow-cap layout in order, including base cap, base inset and two 8-byte
		/// fields. Width and height go to the constructor, then fill, middle inset, stroke caps and
		/// join are set.
		/// </summary>
		private AdjustableArrowCap EmfPlusCustomLineCapArrowData()
		{
			float width                = RecordReader.ReadSingle();
			float height               = RecordReader.ReadSingle();
			float middleInsetScale     = RecordReader.ReadSingle();
			bool capFilled             = RecordReader.ReadInt32() != 0;
			LineCap customStartCapLineCap  = (LineCap) RecordReader.ReadUInt32();
			LineCap customEndCapLineCap    = (LineCap) RecordReader.ReadInt32();
			LineJoin customStartCapLineJoin = (LineJoin) RecordReader.ReadInt32();
			float baseCap               = RecordReader.ReadSingle();
			float baseInset             = RecordReader.ReadSingle();
			RecordReader.ReadBytes(8);	// StartCap
			RecordReader.ReadBytes(8);	// EndCap

			AdjustableArrowCap lineCap = new AdjustableArrowCap(width, height);
			lineCap.Filled = capFilled;
			lineCap.MiddleInset = middleInsetScale;
			lineCap.SetStrokeCaps(customStartCapLineCap, customEndCapLineCap);
			lineCap.StrokeJoin = customStartCapLineJoin;

            return lineCap;
		}

		/// <summary>
		/// A flags field and seven fixed fields come first, then two 8-byte fields. The fill path
		/// and the line path are optional, and each one is present only when its flag is set.
		/// </summary>
		private CustomLineCap EmfPlusCustomLineCapData()
		{
			EmfPlusCustomLineCapDataFlags	customLineCapDataFlags      = (EmfPlusCustomLineCapDataFlags) RecordReader.ReadUInt32();
			LineCap	lineCap                = (LineCap) RecordReader.ReadUInt32();
			float customLineCapStrokeCapBaseInset = RecordReader.ReadSingle();
			LineCap	customLineCapBaseStrokeCap       = (LineCap) RecordReader.ReadUInt32();
			LineCap	customLineCapStrokeJoin       = (LineCap) RecordReader.ReadUInt32();
			LineJoin	customLineCapStrokeJoin4  = (LineJoin) RecordReader.ReadUInt32();
			float customLineCapWidthScale     = RecordReader.ReadSingle();
			float customLineCapHeightScale    = RecordReader.ReadSingle();
			RecordReader.ReadBytes(8);		// StartCap
			RecordReader.ReadBytes(8);		// EndCap

			GraphicsPath customLineCapFillPath = null;
			if ((customLineCapDataFlags & EmfPlusCustomLineCapDataFlags.FillPath) == EmfPlusCustomLineCapDataFlags.FillPath)
			{
				// Each optional path has a size prefix. The position is set from that size after
				// decoding so the next path starts at the declared offset.
				int customLineCapFillPathDataSize = RecordReader.ReadInt32();
				long start = RecordReader.BaseStream.Position;
				customLineCapFillPath = EmfPlusPathObject();
				RecordReader.BaseStream.Position = start + customLineCapFillPathDataSize;
			}
			GraphicsPath customLineCapStrokePath = null;
			if ((customLineCapDataFlags & EmfPlusCustomLineCapDataFlags.LinePath) == EmfPlusCustomLineCapDataFlags.LinePath)
			{
				int customLineCapStrokePathDataSize = RecordReader.ReadInt32();
				long start = RecordReader.BaseStream.Position;
				customLineCapStrokePath = EmfPlusPathObject();
				RecordReader.BaseStream.Position = start + customLineCapStrokePathDataSize;
			}

			// The stroke caps get the fourth field as start cap and the fifth field as end cap,
			// and the sixth field gives the stroke join.
			GarmenixCustomLineCap customLineCap = new GarmenixCustomLineCap(customLineCapFillPath, customLineCapStrokePath, lineCap);
			customLineCap.SetStrokeCaps(customLineCapBaseStrokeCap, customLineCapStrokeJoin);
			customLineCap.StrokeJoin = customLineCapStrokeJoin4;

            return customLineCap;


		}

		/// <summary>
		/// A 32-bit count comes first and is skipped; two floats follow for the X and Y focus
		/// scales.
		/// </summary>
		private PointF EmfPlusFocusScaleDataObject()
		{
			RecordReader.ReadInt32();

			float fucusScaleX = RecordReader.ReadSingle();
			float fucusScaleY = RecordReader.ReadSingle();

			return new PointF(fucusScaleX, fucusScaleY);
        }

		/// <summary>
		/// Layout: flags, wrap mode, the bounding rectangle, start and end colors, two reserved
		/// fields, then optional transform, preset colors and horizontal and vertical blend factors
		/// in that order.
		/// </summary>
		private LinearGradientBrush EmfPlusLinearGradientBrushData() 
		{
			EmfPlusBrushDataFlags brushDataFlags    = (EmfPlusBrushDataFlags) RecordReader.ReadInt32();
			WrapMode	wrapMode         = (WrapMode) RecordReader.ReadInt32();
			RectangleF	rect             = RecordReader.ReadPlusRectF();
			Color	startColor       = RecordReader.ReadPlusARGB();
			Color	endColor         = RecordReader.ReadPlusARGB();
			RecordReader.ReadBytes(4);			// Reserved
			RecordReader.ReadBytes(4);			// Reserved
			Matrix	transformationMatrix = null;

			if ((brushDataFlags & EmfPlusBrushDataFlags.Transfrom) > 0)
			{
                transformationMatrix = RecordReader.ReadPlusTransformMatrix();
			}
			ColorBlend	presetColors = null;
			Blend	blendFactorsH = null;
			Blend	blendFactorsV = null;
			if ((brushDataFlags & EmfPlusBrushDataFlags.PresetColors) == EmfPlusBrushDataFlags.PresetColors)
			{
				presetColors = EmfPlusBlendColors();
			}
			if ((brushDataFlags & EmfPlusBrushDataFlags.BlendFactorsH) == EmfPlusBrushDataFlags.BlendFactorsH)
			{
				blendFactorsH = EmfPlusBlendFactors();
			}
			if ((brushDataFlags & EmfPlusBrushDataFlags.BlendFactorsV) == EmfPlusBrushDataFlags.BlendFactorsV)
			{
				blendFactorsV = EmfPlusBlendFactors();
			}

			// The gradient runs from the rectangle's top-left corner to its bottom-right corner,
			// so a non-square rectangle gives a diagonal gradient.
			LinearGradientBrush brush = new LinearGradientBrush(new PointF(rect.X, rect.Y), new PointF(rect.Right, rect.Bottom), startColor, endColor); 
            
			brush.WrapMode = wrapMode;
			if (transformationMatrix != null)
			{
				brush.Transform = transformationMatrix;
			}

            // Without preset colors, a two-stop blend (start color at 0, end color at 1) is built,
            // so InterpolationColors is set in every case.
            if (presetColors == null)
            {
                presetColors = new ColorBlend();
                presetColors.Colors = new Color[] { startColor, endColor };
                presetColors.Positions = new float[] { 0, 1 };
            }
            brush.InterpolationColors = presetColors;
			return brush;
		}

		/// <summary>
		/// The type and data-size fields use 8 bytes and are taken off dataSize, so the rest of the
		/// object is read as the metafile bytes.
		/// </summary>
		private byte[] EmfPlusMetafile(int dataSize)
		{
			uint metafileType     = RecordReader.ReadUInt32();
			uint metafileDataSize = RecordReader.ReadUInt32();

			dataSize -= 8;

			byte[] data = RecordReader.ReadBytes(dataSize);

            // Placeable WMF: remove the two zero bytes that follow the 22-byte header
            if (data[0] == 0xd7 && data[1] == 0xcd &&
                data[2] == 0xc6 && data[3] == 0x9a
                && data[22] == 0x00 && data[23] == 0x00)
            {
                // Copies bytes 0 to 21 and then everything from byte 24 on. A 100-byte payload
                // becomes 22 + 76 = 98 bytes. The test reads up to byte 23, so the payload has to
                // be at least 24 bytes long.
                MemoryStream ms = new MemoryStream();
                ms.Write(data, 0, 22);
                ms.Write(data, 24, data.Length - 22 - 2);
                ms.Flush();
                data = ms.ToArray();
            }

			return data;
		}

		/// <summary>
		/// Layout: flags, wrap mode, center color, center point, surround color count and colors,
		/// the boundary, then optional transform, preset colors, blend factors and focus scales,
		/// read in that order.
		/// </summary>
		private  GarmenixPathGradientBrush EmfPlusPathGradientBrushData()
		{
			EmfPlusBrushDataFlags	brushDataFlags          = (EmfPlusBrushDataFlags) RecordReader.ReadInt32();
			WrapMode	wrapMode                   = (WrapMode) RecordReader.ReadInt32();
			Color			centerColor                = RecordReader.ReadPlusARGB();
			PointF		centerPoint                = RecordReader.ReadPlusPointF();
			int  surroundColorCount            = RecordReader.ReadInt32();;
            Color[] colorArrtmp = new Color[surroundColorCount];
			for (int i = 0; i < surroundColorCount; i++)
			{
				colorArrtmp[i] = RecordReader.ReadPlusARGB();
			}
			
			GraphicsPath	path;
			// The Path flag selects a size-prefixed path object as the boundary. Without it, the
			// boundary is a closed polygon read from a point list.
			if((brushDataFlags & EmfPlusBrushDataFlags.Path) == EmfPlusBrushDataFlags.Path)
			{
				path = EmfPlusBoundaryPathData();
			}
			else
			{
				path = EmfPlusBoundaryPointData();
			}

			Matrix	transformationMatrix = null;
			if ((brushDataFlags & EmfPlusBrushDataFlags.Transfrom) == EmfPlusBrushDataFlags.Transfrom)
			{
				transformationMatrix = RecordReader.ReadPlusTransformMatrix();
			}
            System.Drawing.Drawing2D.ColorBlend presetColors = null;
	        Blend	focusScales = null;
			if ((brushDataFlags & EmfPlusBrushDataFlags.PresetColors) == EmfPlusBrushDataFlags.PresetColors)
			{
                presetColors = this.EmfPlusBlendColors();
			}
			if ((brushDataFlags & EmfPlusBrushDataFlags.BlendFactorsH) == EmfPlusBrushDataFlags.BlendFactorsH)
			{
				focusScales = EmfPlusBlendFactors();
			}
			if ((brushDataFlags & EmfPlusBrushDataFlags.FocusScales) == EmfPlusBrushDataFlags.FocusScales)
			{
				PointF focusScalePoint = EmfPlusFocusScaleDataObject();
			}

            // The surround colors are assigned in the order the record lists them. Preset colors
            // replace the interpolation only when they were present.
            GarmenixPathGradientBrush brush = new GarmenixPathGradientBrush(path, GarmenixPathGradientBrushType.Path);
			brush.CenterColor    = centerColor;
			brush.SurroundColors = colorArrtmp;
			if (transformationMatrix != null)
			{
				brush.Transform = transformationMatrix;
			}
			if (presetColors != null)
			{
                brush.InterpolationColors = presetColors;
			}
			
			return brush;
		}

		/// <summary>
		/// The low nibble of the type byte holds the point type and the high nibble holds flags.
		/// Any type other than Start, Line or Bezier is treated as Start.
		/// </summary>
		private PathPointType EmfPlusPathPointType()
		{
			byte pathPointTypeCache = RecordReader.ReadByte();
			EmfPlusPathPointTypeFlags pathPointTypeFlag = (EmfPlusPathPointTypeFlags) ((pathPointTypeCache & 0xF0) >> 4);
			EmfPlusPathPointType pathPointType = (EmfPlusPathPointType) (pathPointTypeCache & 0x0F);

			PathPointType emfPathPointType ;

			if (pathPointType == Aspose.Cells.Internal.Rendering.EmfPlusPathPointType.Start)
			{
				emfPathPointType = PathPointType.Start;
			}
			else if (pathPointType == Aspose.Cells.Internal.Rendering.EmfPlusPathPointType.Line)
			{
				emfPathPointType = PathPointType.Line;
			}
			else if (pathPointType == Aspose.Cells.Internal.Rendering.EmfPlusPathPointType.Bezier)
			{
				emfPathPointType = PathPointType.Bezier;
			}
			else
			{
				emfPathPointType = PathPointType.Start;
			}

			// The close-subpath flag is added on top of the base type so GraphicsPath ends the
			// figure at this point.
			if ((pathPointTypeFlag & EmfPlusPathPointTypeFlags.PathPointTypeCloseSubpath) ==
				EmfPlusPathPointTypeFlags.PathPointTypeCloseSubpath)
			{
				emfPathPointType |= PathPointType.CloseSubpath;
			}

			return emfPathPointType;
        }

		/// <summary>
		/// Reads a run byte, then passes the following type byte to EmfPlusPathPointType, and
		/// returns that single type.
		/// </summary>
		private PathPointType EmfPlusPathPointTypeRLE()
		{
            UnImplementationInfo("EmfPlusPathPointTypeRLE");

			byte pathPointTypeRLE = RecordReader.ReadByte();
			bool isRLE = ((pathPointTypeRLE & 0x80) >> 7) > 0;
			int runLength = pathPointTypeRLE & 0x3F;

			PathPointType pathPointType = this.EmfPlusPathPointType();

            return pathPointType;

		}

		/// <summary>
		/// Flags and wrap mode take 8 bytes, and a transform takes 24 more (six floats). Only what
		/// is left after that can be the image object.
		/// </summary>
		private GarmenixTextureBrush EmfPlusTextureBrushData(int dataSize)
		{
			EmfPlusBrushDataFlags	brushDataFlags = (EmfPlusBrushDataFlags) RecordReader.ReadUInt32();
			WrapMode	wrapMode          = (WrapMode) RecordReader.ReadInt32();

			dataSize -= 8;
			Matrix transformationMatrix = null;
			if ((brushDataFlags &  EmfPlusBrushDataFlags.Transfrom) == EmfPlusBrushDataFlags.Transfrom)
			{
				transformationMatrix = RecordReader.ReadPlusTransformMatrix();
				dataSize -= 24;
			}

			Image emfPlusImages = null;
			GarmenixTextureBrush brush;
            // The image object is decoded only when more than 16 bytes remain; otherwise the brush
            // is built with a null image.
            if (dataSize > 16)
			{
				byte[] images = EmfPlusImageObject(dataSize);
                emfPlusImages = Image.FromStream(new MemoryStream(images)); 
			}
            brush = new GarmenixTextureBrush(emfPlusImages, wrapMode);  
            if (transformationMatrix != null)
			{
                brush.Transform = transformationMatrix;
            }
			return brush;
		}

		#endregion 

		#region DrawClipState

		/// <summary>
		/// Clip handlers all begin by reading the 16-bit flags and the two 32-bit size fields that
		/// Play rewound to.
		/// </summary>
		private void EmfPlusOffsetClip()
		{
			RecordReader.ReadUInt16();
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();
        
			float relativeX = RecordReader.ReadSingle();
			float relativeY = RecordReader.ReadSingle();

			UnImplementationInfo("EmfPlusOffsetClip");
		}

		/// <summary>
		/// A new Region is infinite, so replacing the clip with it removes all clipping.
		/// </summary>
		private void EmfPlusResetClip()
		{
			RecordReader.ReadUInt16();
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

            mGraphics.SetClip(new Region(), CombineMode.Replace);
		}

		private void EmfPlusSetClipPath()
		{
			ushort cache = RecordReader.ReadUInt16();
			// Bits 8 to 11 of the flags hold the combine mode, and the low byte holds the slot of
			// the clip object.
			CombineMode combineMode = (CombineMode) ((cache & 0x0F00) >> 8);
			int slot = cache & 0xFF;
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			GraphicsPath clipPath = (GraphicsPath) GdiPlusObjects[slot];
        }

		private void EmfPlusSetClipRect()
		{
			ushort cache = RecordReader.ReadUInt16();
			CombineMode combineMode = (CombineMode) ((cache & 0x0F00) >> 8);
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			RectangleF clipRects = RecordReader.ReadPlusRectF();
		}

		private void EmfPlusSetClipRegion()
		{
			ushort cache = RecordReader.ReadUInt16();
			CombineMode combineMode = (CombineMode)((cache & 0x0F00) >> 8);
			int slot = cache & 0xFF;
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			Region region = (Region) GdiPlusObjects[slot];

			if (region == null)
			{
				region = new Region();
			}
		}
		#endregion 

		#region DrawingState

		/// <summary>
		/// Marks the end of the EMF+ stream for the caller. Play's seek after the switch positions
		/// the reader whatever was read here.
		/// </summary>
		private void EmfPlusEndOfFile()
		{
			RecordReader.ReadBytes(12);
			mIsTerminatedByEof	= true;
		}

		/// <summary>
		/// Bit 0 of the flags tells whether the stream is dual (EMF+ with EMF fallback). The header
		/// fields and DPI values are read and not stored.
		/// </summary>
		private void EmfPlusHeader()
		{
			bool isDual = (RecordReader.ReadUInt16() & 1) == 1;
        
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			int logicalDpiX = RecordReader.ReadInt32();
			int logicalDpiY = RecordReader.ReadInt32();
		}

		/// <summary>
		/// Tells the caller that GDI drawing follows. Because Play clears this flag for each
		/// record, it stays set only if GetDC was the last record.
		/// </summary>
		private void EmfPlusGetDC()
		{
			RecordReader.ReadBytes(12);
			mIsTerminatedByGetDC = true;
		}

		/// <summary>
		/// Fills the whole metafile area with the record's color. The bounds are converted from
		/// device pixels to points as value * 72 / dpi; for example, a width of 960 at 96 dpi
		/// becomes 720.
		/// </summary>
		private void EmfPlusClear()
		{
			RecordReader.ReadUInt16();
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
        
			Color color = RecordReader.ReadPlusARGB();

			try
			{
				RectangleF rect = mContext.Metafile.Bounds;

				RectangleF emfPlusClearRect = new RectangleF(
					rect.X * 72 / mContext.Metafile.HorizontalResolution,
					rect.Y * 72 / mContext.Metafile.VerticalResolution,
					rect.Width * 72 / mContext.Metafile.HorizontalResolution,
					rect.Height * 72 / mContext.Metafile.VerticalResolution);

				using (Brush brush = new SolidBrush(color))
				{
					mGraphics.FillRectangle(brush, emfPlusClearRect);
				}
			}
			catch(Exception ex)
			{
				PalDebugUtil.Debug(ex);
			}
		}

		private void EmfPlusDrawArc()
		{
			ushort cache = RecordReader.ReadUInt16();
			// Bit 14 decides whether the rectangle is read as compressed data. The pen's slot is
			// in the low byte of the flags.
			bool isCompress       = ((cache & 0x4000) >> 14) > 0;
			int  penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			float startAngles = RecordReader.ReadSingle();
			float sweepAngles = RecordReader.ReadSingle();
			RectangleF baseRect = RecordReader.ReadPlusRectData(isCompress);

			GarmenixPen pen = (GarmenixPen) GdiPlusObjects[penGraphicsSlot];

			mGraphics.DrawArc(pen, baseRect, startAngles, sweepAngles);
		}

		private void EmfPlusDrawBeziers()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress       = ((cache & 0x4000) >> 14) > 0;
			bool is32bitsPosition = ((cache & 0x0800) >> 11) > 0;
			int penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			uint bezierPointCount = RecordReader.ReadUInt32();

			// Bit 11 and bit 14 are passed to ReadPlusPointsData in the same order used for path
			// objects.
			PointF[] bezierPoints = RecordReader.ReadPlusPointsData(is32bitsPosition, isCompress,
        
				(int) bezierPointCount);

			GarmenixPen pen = (GarmenixPen) GdiPlusObjects[penGraphicsSlot];

            UnImplementationInfo("EmfPlusDrawBeziers");
		}

		private void EmfPlusDrawClosedCurve()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress       = ((cache & 0x4000) >> 14) > 0;
			bool is32bitsPosition = ((cache & 0x0800) >> 11) > 0;
			int penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			float tension   = RecordReader.ReadSingle();
			uint curvePointCount = RecordReader.ReadUInt32();

			PointF[] curvePoints = RecordReader.ReadPlusPointsData(is32bitsPosition, isCompress,
				(int) curvePointCount);

			GarmenixPen pen = (GarmenixPen) GdiPlusObjects[penGraphicsSlot];
            UnImplementationInfo("EmfPlusDrawClosedCurve");

		}

		private void EmfPlusDrawCurve()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress = ((cache & 0x4000) >> 14) > 0;
			int penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			float tension = RecordReader.ReadSingle();
			// offset and numSegments pick which part of the point list the curve is drawn through.
			uint offset  = RecordReader.ReadUInt32();
			uint numSegments  = RecordReader.ReadUInt32();
			uint curvePointCount = RecordReader.ReadUInt32();

			PointF[] curvePoints = RecordReader.ReadPlusPointsData(false, isCompress, (int) curvePointCount);

			GarmenixPen pen = (GarmenixPen) GdiPlusObjects[penGraphicsSlot];

			mGraphics.DrawCurve(pen, curvePoints, (int) offset, (int) numSegments, tension);
		}

		/// <summary>
		/// Bit 15 of the flags decides whether the next field is a literal ARGB color or a brush
		/// slot. The font's slot is in the low byte of the flags.
		/// </summary>
		private void EmfPlusDrawDriverString()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isUnnaseSignal = (cache >> 15) > 0;
			int fontSlot  = cache & 0xFF;

			Font font = (Font) GdiPlusObjects[fontSlot];

			// These two reads consume the record's size and data-size fields.
			uint graphicsIndex     = RecordReader.ReadUInt32();
			uint isColorBrushUsage = RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			EmfPlusDriverStringOptionsFlags driverStringOptionsFlag = (EmfPlusDriverStringOptionsFlags) RecordReader.ReadUInt32();
        
			int matrixPresentSignal= RecordReader.ReadInt32();
			int glyphCount         = RecordReader.ReadInt32();

			string str;
            // With CmapLookup, the glyph data are UTF-16 code units and are decoded directly, at 2
            // bytes per glyph.
            if ((driverStringOptionsFlag & EmfPlusDriverStringOptionsFlags.CmapLookup) ==
                EmfPlusDriverStringOptionsFlags.CmapLookup)
			{
                byte[] data = RecordReader.ReadBytes(glyphCount * 2);
                str= Encoding.Unicode.GetString(data);
                               
            }
			else
			{
                // Otherwise each 16-bit value is a glyph index. It is mapped back to a character
                // through the matching cached TrueType font's glyph table.
                TTFont tempFont = FontConfigsHelper.GetFontCache().FetchFont(font.Name, font.Style, false);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < glyphCount; i++)
                {
                    int gcode = RecordReader.ReadInt16();
                    char temp = (char)tempFont.Glyphs.FetchGlyph(gcode).CharCode;
                    sb.Append(temp);
                }
                str = sb.ToString();
            }

			// One uncompressed float position per glyph follows the glyph data.
			PointF[] positions = RecordReader.ReadPlusPointsData(false, false, glyphCount);

			Matrix transformationMatrix = null;
			// The matrix field equals 1 when a transform follows the positions.
			if (matrixPresentSignal == 1)
			{
				transformationMatrix = RecordReader.ReadPlusTransformMatrix();
			}
            GraphicsState tempState = null;
            // A non-identity transform is applied between Save and Restore, so it affects only
            // this string and not later records.
            if (transformationMatrix != null && !transformationMatrix.IsIdentity)
            {
                tempState= mGraphics.Save();
                mGraphics.MultiplyTransform(transformationMatrix);
            }
            // With RealizedAdvance, the whole string is drawn from the first position, so this
            // path needs at least one glyph. Otherwise each character is drawn at its own
            // position.
            if ((driverStringOptionsFlag & EmfPlusDriverStringOptionsFlags.RealizedAdvance) == EmfPlusDriverStringOptionsFlags.RealizedAdvance)
            {
                mGraphics.DrawString(str, font, brush, positions[0], false);
            }
            else
            {
                for (int i = 0; i < glyphCount; i++)
                {               
                    string tempStr = str[i].ToString();
                    mGraphics.DrawString(tempStr, font, brush, positions[i], false);
                }
            } 

            if (transformationMatrix != null && !transformationMatrix.IsIdentity)
            {
                mGraphics.Restore(tempState);
            }
		}

		private void EmfPlusDrawEllipse()
		{
			ushort cache = RecordReader.ReadUInt16();

			bool isCompress = ((cache & 0x4000) >> 14) > 0;
			int penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
            GarmenixPen pen = (GarmenixPen)GdiPlusObjects[penGraphicsSlot];

			RectangleF rect = RecordReader.ReadPlusRectData(isCompress);

			mGraphics.DrawEllipse(pen, rect);
		}

		/// <summary>
		/// The image slot holds the byte array that EmfPlusImageObject returned. The source
		/// rectangle is always float, and the destination may be compressed.
		/// </summary>
		private void EmfPlusDrawImage()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress = ((cache & 0x4000) >> 14) > 0;
			int imageSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			int imageAttributeSlot = RecordReader.ReadInt32();
			GraphicsUnit srcUnit         = (GraphicsUnit) RecordReader.ReadInt32();
			RectangleF srcRect           = RecordReader.ReadPlusRectF();
			RectangleF dstRect           = RecordReader.ReadPlusRectData(isCompress);

			byte[] image = (byte[]) GdiPlusObjects[imageSlot];

            mGraphics.DrawImage(image, dstRect, srcRect, srcUnit);
		}

		/// <summary>
		/// The destination is taken from three points: the first is the top-left corner, the
		/// second's X sets the width and the third's Y sets the height. Points (10,20), (110,20)
		/// and (10,70) give the rectangle 10,20,100,50.
		/// </summary>
		private void EmfPlusDrawImagePoints()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress       = ((cache & 0x4000) >> 14) > 0;
			bool isColor          = ((cache & 0x2000) >> 13) > 0;
			bool is32bitsPosition = ((cache & 0x0800) >> 11) > 0;
			int imageSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			uint imageAttributeObjectID = RecordReader.ReadUInt32();
			GraphicsUnit srcUnit                  = (GraphicsUnit) RecordReader.ReadInt32();

			RectangleF srcRect                    = RecordReader.ReadPlusRectF();
			uint pointCount                       = RecordReader.ReadUInt32();

			PointF[] points = RecordReader.ReadPlusPointsData(is32bitsPosition, isCompress, (int) pointCount);

			RectangleF  rectangle = new RectangleF(points[0].X, points[0].Y, 
				points[1].X - points[0].X, points[2].Y - points[0].Y);	
			
            if (isColor)
			{
			}

			byte[] image = (byte[]) GdiPlusObjects[imageSlot];
            
            using (Image img = Image.FromStream(new MemoryStream(image)))
            {
                ImageType imageType = ImageHelper.GetImageType(image);

                // For EMF and WMF images, the source rectangle is shifted by the image's own
                // top-left bound. A Left of 100 with a source X of 150 then gives 50, relative to
                // the image origin.
                if (imageType == ImageType.Emf || imageType == ImageType.Wmf)
                {
                    ImageSizeCore ss = ImageHelper.GetImageSize(image);
                    srcRect = new RectangleF(
                        srcRect.X - ss.Left,
                        srcRect.Y - ss.Top,
                        srcRect.Width,
                        srcRect.Height);
                }
            }

            mGraphics.DrawImage(image, rectangle, srcRect, srcUnit);
		}


		private void EmfPlusDrawLines()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress       = ((cache & 0x4000) >> 14) > 0;
			// Bit 13 closes the figure, so the last point is joined back to the first.
			bool isClose          = ((cache & 0x2000) >> 13) > 0;
			bool is32bitsPosition = ((cache & 0x0800) >> 11) > 0;

			int penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			uint linePointCount = RecordReader.ReadUInt32();

			PointF[] linePoints = RecordReader.ReadPlusPointsData(is32bitsPosition, isCompress, (int) linePointCount);

			GraphicsPath path = new GraphicsPath();
			path.AddLines(linePoints);

			if (isClose)
			{
				path.CloseFigure();
			}

			GarmenixPen pen =  (GarmenixPen) GdiPlusObjects[penGraphicsSlot];

			mGraphics.DrawPath(pen, path);
		}

		/// <summary>
		/// The path's slot is in the low byte of the flags, and the pen's slot is a separate 32-bit
		/// field after the sizes.
		/// </summary>
		private void EmfPlusDrawPath()
		{
			ushort cache = RecordReader.ReadUInt16();
			int pathGraphicsSlot   = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			int penGraphicsSlot = RecordReader.ReadInt32();

			GraphicsPath path = (GraphicsPath) GdiPlusObjects[pathGraphicsSlot];
			GarmenixPen pen = (GarmenixPen) GdiPlusObjects[penGraphicsSlot];

            mGraphics.DrawPath(pen, path);
		}

		private void EmfPlusDrawPie()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress = (cache & 0x4000) >> 14 > 0;
			int penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			float startAngle = RecordReader.ReadSingle();
			float sweepAngle = RecordReader.ReadSingle();

			// Bit 14 decides whether the bounding rectangle is read as compressed data.
			RectangleF bounds = RecordReader.ReadPlusRectData(isCompress);

			GarmenixPen pen = (GarmenixPen) GdiPlusObjects[penGraphicsSlot];

			mGraphics.DrawPie(pen, bounds, startAngle, sweepAngle);
		}

		private void EmfPlusDrawRects()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isCompress = (cache & 0x4000) >> 14 > 0;
			int penGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();
			uint rectCount = RecordReader.ReadUInt32();

			// rectCount rectangles follow, each one compressed or float depending on bit 14.
			RectangleF[] rects = RecordReader.ReadPlusRectsData(isCompress, (int) rectCount);

			GarmenixPen pen = (GarmenixPen) GdiPlusObjects[penGraphicsSlot];

			mGraphics.DrawRectangles(pen, rects);
		}

		/// <summary>
		/// Layout after the sizes: a brush color or brush slot (chosen by bit 15), the
		/// string-format slot, the length in characters, the layout rectangle, then the UTF-16
		/// text.
		/// </summary>
		private void EmfPlusDrawString()
		{
			ushort cache = RecordReader.ReadUInt16();

			bool isUnnaseSignal = (cache >> 15) > 0;
			int fontSlot  = cache & 0xFF;
		
			Font font = (Font) GdiPlusObjects[fontSlot];

			uint graphicsIndex     = RecordReader.ReadUInt32();
			uint isColorBrushUsage = RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			int formatSlot = RecordReader.ReadInt32();
			StringFormat stringFormat = (StringFormat) GdiPlusObjects[formatSlot];
			uint length					 = RecordReader.ReadUInt32();
			RectangleF rect				 = RecordReader.ReadPlusRectF();
			// The length counts UTF-16 characters, so twice as many bytes are read.
			string str                      = Encoding.Unicode.GetString(RecordReader.ReadBytes(2 * (int) length));

			mGraphics.DrawString(str, font, brush, rect, stringFormat);
		}

		private void EmfPlusFillClosedCurve()
		{
			ushort cache = RecordReader.ReadUInt16();
			// Fill records share one pattern: bit 15 set means the brush is a literal ARGB color
			// read next, and bit 15 clear means a 32-bit brush slot is read instead.
			bool isUnnaseSignal = ((cache & 0x8000) >> 15) > 0;
			bool isCompress = ((cache & 0x4000) >> 14) > 0;
			bool isSlot     = ((cache & 0x2000) >> 13) > 0;
			bool is32bitsPosition = ((cache & 0x0800) >> 11) > 0;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}
        
			float tension = RecordReader.ReadSingle();
			uint curvePointCount = RecordReader.ReadUInt32();
			PointF[] curvePoints = RecordReader.ReadPlusPointsData(is32bitsPosition, isCompress, (int) curvePointCount);
			// Bit 13 selects the winding fill mode; when it is clear, alternate is used.
			FillMode fillMode = isSlot ? FillMode.Winding : FillMode.Alternate;

            UnImplementationInfo("EmfPlusFillClosedCurve");
		}

		private void EmfPlusFillEllipse()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isUnnaseSignal = ((cache & 0x8000) >> 15) > 0;
			bool isCompress = ((cache & 0x4000) >> 14) > 0;

			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			RectangleF baseRect = RecordReader.ReadPlusRectData(isCompress);

			mGraphics.FillEllipse(brush, baseRect);
		}

		private void EmfPlusFillPath()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isUnnaseSignal = ((cache & 0x8000) >> 15) > 0;
			int  pathGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			// The path's slot is in the low byte of the flags, and the brush comes from the data
			// as set by bit 15.
			GraphicsPath path = (GraphicsPath) GdiPlusObjects[pathGraphicsSlot];

			mGraphics.FillPath(brush, path);
		}

		private void EmfPlusFillPie()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isUnnaseSignal = ((cache & 0x8000) >> 15) > 0;
			// Testing the masked value against zero is the same single-bit test of bit 14 that the
			// other handlers make with a shift.
			bool isCompress = (cache & 0x4000) > 0;

			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			float startAngle = RecordReader.ReadSingle();
			float sweepAngle = RecordReader.ReadSingle();
			RectangleF baseRect = RecordReader.ReadPlusRectData(isCompress);

			mGraphics.FillPie(brush,  baseRect.X, baseRect.Y, baseRect.Width, baseRect.Height, startAngle, sweepAngle);
		}

		private void EmfPlusFillPolygon()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isUnnaseSignal = ((cache & 0x8000) >> 15) > 0;
			bool isCompress = ((cache & 0x4000) >> 14) > 0;
			bool is32bitsPosition = ((cache & 0x0800) >> 11) > 0;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			// The point count comes after the brush field, so the brush must be read first.
			uint polygonPointCount = RecordReader.ReadUInt32();

			PointF[] polygon = RecordReader.ReadPlusPointsData(is32bitsPosition, isCompress, (int) polygonPointCount);

			mGraphics.FillPolygon(brush, polygon);
		}

		private void EmfPlusFillRects()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isUnnaseSignal     = ((cache & 0x8000) >> 15) > 0;
			bool isCompress = ((cache & 0x4000) >> 14) > 0;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			uint rectCount = RecordReader.ReadUInt32();

			RectangleF[] rects = RecordReader.ReadPlusRectsData(isCompress, (int) rectCount);

			mGraphics.FillRectangles(brush, rects);
		}

		private void EmfPlusFillRegion()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isUnnaseSignal = ((cache & 0x8000) >> 15) > 0;
			int regionGraphicsSlot = cache & 0xFF;
			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			Brush brush;
			if (isUnnaseSignal)
			{
				brush = new SolidBrush(RecordReader.ReadPlusARGB());
			}
			else
			{
				int brushSlot = RecordReader.ReadInt32();
				brush = (Brush) GdiPlusObjects[brushSlot];
			}

			Region region = (Region) GdiPlusObjects[regionGraphicsSlot];
			
			UnImplementationInfo("EmfPlusFillRegion");
		}

		/// <summary>
		/// Flags: bit 15 marks a continued object, bits 8 to 14 give the object type and the low
		/// byte gives the target slot.
		/// </summary>
		private void EmfPlusObject()
		{
			ushort cache = RecordReader.ReadUInt16();
			bool isContinuation = (cache >> 15) > 0 ;
            int slot = cache & 0xFF;
            EMFPlusObjectType EmfPlusObjectType = (EMFPlusObjectType) ((cache >> 8) & 0x7F);
			uint totalObjectDataSize         = RecordReader.ReadUInt32();


			int chunkSize;
			int totalSize;

			if (isContinuation)
			{
				// For a continued object, the data size includes the 4-byte total-size field that
				// follows it. For example, a data size of 1004 leaves a 1000-byte chunk.
				chunkSize = RecordReader.ReadInt32();
				totalSize = RecordReader.ReadInt32();

				chunkSize -= 4;
				// The buffer is sized from the total given in the first chunk, and later chunks
				// are appended to it.
				if (mContext.PartialsData == null)
				{
					mContext.PartialsData = new PartialsData(totalSize);
				}

                if (!(mContext.PartialsData.Read(chunkSize, RecordReader)))
                {
                    // Leaves the slot unchanged until the buffer is full. Play's seek then moves
                    // to the next record, which carries the next chunk.
                    return;// Didn't get everything yet      
                }
			}
			else
			{
				// A whole object in one record is decoded directly from the main reader, and its
				// data size is the object's size.
				chunkSize = RecordReader.ReadInt32();
				totalSize = chunkSize;
			}


            MetafileEmfPlusRecordReader oldEmfRead = RecordReader;
           
			// Once every chunk is in, the reader is swapped for one over the assembled buffer. The
			// decoders below then read the whole object through RecordReader as if it were
			// contiguous.
			if(mContext.PartialsData!=null &&mContext.PartialsData.IsFilled)
			{
                MemoryStream stream = new MemoryStream(mContext.PartialsData.Buffer);
                mReader = new MetafileEmfPlusRecordReader(stream);
            }

			object obj = null;
            switch (EmfPlusObjectType)
			{
				case EMFPlusObjectType.Brush:
					obj = EmfPlusBrushObject(totalSize);
					break;
				case EMFPlusObjectType.CustomLineCap:
					obj = EmfPlusCustomLineCapObject();
					break;
				case EMFPlusObjectType.Font:
					obj = EmfPlusFontObject();
					break;
				case EMFPlusObjectType.Image:
					obj = EmfPlusImageObject(totalSize);
					break;
				case EMFPlusObjectType.ImageAttributes:
					obj = EmfPlusImageAttributesObject();
					break;
				case EMFPlusObjectType.Path:
					obj = EmfPlusPathObject();
					break;
				case EMFPlusObjectType.Pen:
					obj = EmfPlusPenObject(totalSize);
					break;
				case EMFPlusObjectType.Region:
					obj = EmfPlusRegionObject();
					break;
				case EMFPlusObjectType.StringFormat:
					obj = EmfPlusStringFormatObject();
					break;  	 
			}

			// An existing object in the slot is replaced. Object types not handled above store
			// null.
			GdiPlusObjects[slot] = obj;

			// The original reader is restored and the buffer dropped, so the next split object
			// starts with a fresh buffer.
			if(mContext.PartialsData!=null &&mContext.PartialsData.IsFilled)
			{
				mReader = oldEmfRead;
				mContext.PartialsData=null;
			}
		}

		/// <summary>
		/// The object's payload is skipped by the seek in Play.
		/// </summary>
		private void EmfPlusSerializableObject()
		{
			UnImplementationInfo("EmfPlusSerializableObject");
		}

		/// <summary>
		/// Reads the flags, the sizes and the stack index, then restores the graphics state through
		/// mGraphics.
		/// </summary>
		private void EmfPlusRestore()
		{
			RecordReader.ReadUInt16();
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			int gfxStackIndex = RecordReader.ReadInt32();
            mGraphics.Restore(null);
		}

		/// <summary>
		/// Reads the same layout as EmfPlusRestore and saves the current graphics state on
		/// mGraphics.
		/// </summary>
		private void EmfPlusSave()
		{
			RecordReader.ReadUInt16();
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			int gfxStackIndex = RecordReader.ReadInt32();
            mGraphics.Save();
		}

		private void EmfPlusMultiplyWorldTransform()
		{
			ushort cache = RecordReader.ReadUInt16();
            // Bit 13 of the flags selects Append, which applies the matrix after the current
            // transform; when the bit is clear, Prepend applies it before.
            MatrixOrder matrixOrder = ((cache & 0x2000) >> 13) > 0 ? MatrixOrder.Append : MatrixOrder.Prepend;
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			Matrix matrix = RecordReader.ReadPlusTransformMatrix();
            mGraphics.MultiplyTransform(matrix, matrixOrder);
		}

		private void EmfPlusResetWorldTransform()
		{
			RecordReader.ReadUInt16();
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();
            // A new Matrix is the identity, so this removes any world transform.
            mGraphics.Transform = new Matrix();
		}

		private void EmfPlusRotateWorldTransform()
		{
			ushort cache = RecordReader.ReadUInt16();
            MatrixOrder matrixOrder = ((cache & 0x2000) >> 13) > 0 ? MatrixOrder.Append : MatrixOrder.Prepend;
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			float rotateAngle = RecordReader.ReadSingle();
            mGraphics.RotateTransform(rotateAngle, matrixOrder);
		}

		private void EmfPlusScaleWorldTransform()
		{
			ushort cache = RecordReader.ReadUInt16();
            MatrixOrder matrixOrder = ((cache & 0x2000) >> 13) > 0 ? MatrixOrder.Append : MatrixOrder.Prepend;
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			float sx = RecordReader.ReadSingle();
			float sy = RecordReader.ReadSingle();
            mGraphics.ScaleTransform(sx, sy, matrixOrder);
		}

		private void EmfPlusSetWorldTransform()
		{
			RecordReader.ReadUInt16();
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			Matrix matrix = RecordReader.ReadPlusTransformMatrix();
            // Replaces the world transform outright, unlike the multiply, rotate, scale and
            // translate records, which combine with it.
            mGraphics.Transform = matrix;
		}

		private void EmfPlusTranslateWorldTransform()
		{
			ushort cache = RecordReader.ReadUInt16();
            MatrixOrder matrixOrder = ((cache & 0x2000) >> 13) > 0 ? MatrixOrder.Append : MatrixOrder.Prepend;
			RecordReader.ReadInt32();
			RecordReader.ReadInt32();

			float dx = RecordReader.ReadSingle();
			float dy = RecordReader.ReadSingle();
            mGraphics.TranslateTransform(dx, dy, matrixOrder);
		}

		private void EmfPlusSetPageTransform()
		{
			// The low byte of the flags holds the page unit. World is replaced by Pixel before it
			// is assigned.
			GraphicsUnit pageUnit = (GraphicsUnit) (RecordReader.ReadUInt16() & 0xFF);
            if (pageUnit == GraphicsUnit.World)
            {
                pageUnit = GraphicsUnit.Pixel;
            }

			RecordReader.ReadUInt32();
			RecordReader.ReadUInt32();

			float pageScale = RecordReader.ReadSingle();

                mGraphics.PageUnit = pageUnit;
                mGraphics.PageScale = pageScale;
		}
		#endregion

		#endregion

		#region Utility Method

		/// <summary>
		/// Writes the name of a record or feature that is not rendered to the console, and playback
		/// goes on.
		/// </summary>
		internal static void UnImplementationInfo(string info)
		{
			Console.WriteLine(info);
		}

		/// <summary>
		/// Clamped at zero so the size checks in EmfPlusBitmapData never compare against a negative
		/// count.
		/// </summary>
		private long RemainingBytes()
		{
			return Math.Max(0, RecordReader.BaseStream.Length - RecordReader.BaseStream.Position);
		}

        #endregion
	}
}
