/*
 * Holds the binary drawing-record state for one shape: the ShapeProperties built in the
 * constructor, a primary PropertyTable and a placement that are both created on first use, an
 * optional secondary PropertyTable, and raw extra byte blocks. WritePaths turns the shape's custom
 * geometry, fill and line into property entries. It then calls SerializeShape, which can store a
 * serialized copy of the shape as complex data. ParsePaths goes the other way and rebuilds
 * ShapePath objects from the vertex and segment arrays. GetRecordSize sums the sub-record sizes,
 * and WriteRecords writes that sum into the container header before writing the sub-records.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ShapeDrawing
{
	[FieldFlag]
	private Aspose.Cells.Drawing.Shape shape;
	[FieldFlag]
	private ObjectRecord3 objectRecord;
	/// <summary>
	/// Created in the constructor from the shape's MsoDrawingType and the values 1025 and 2560.
	/// When it is non-null, GetRecordSize counts it and WriteRecords writes it.
	/// </summary>
	private ShapeProperties shapeProperties;
	/// <summary>
	/// Primary table, created by GetProperties on first use. While it is null, neither
	/// GetRecordSize nor WriteRecords includes it.
	/// </summary>
	private PropertyTable properties;
	/// <summary>
	/// Created by GetPlacement on first use, or replaced by SetPlacement.
	/// </summary>
	private DrawingObjectPosition placement;
	/// <summary>
	/// Optional table. GetRecordSize and WriteRecords include it only when it exists and axwt() is
	/// above zero.
	/// </summary>
	private PropertyTable secondaryProperties;
	/// <summary>
	/// Raw byte blocks that WriteRecords copies unchanged after the property tables. GetRecordSize
	/// adds their full lengths.
	/// </summary>
	private ArrayList extraData;
	internal ShapeDrawing(Aspose.Cells.Drawing.Shape shape, ObjectRecord3 objectRecord)
	{
		this.shape = shape;
		this.objectRecord = objectRecord;
		shapeProperties = new ShapeProperties(shape.MsoDrawingType, 1025, 2560);
	}
	internal Aspose.Cells.Drawing.Shape GetShape()
	{
		return shape;
	}
	/// <summary>
	/// Reads key 50089 through the object returned by shape.cejb(), trying the primary table first.
	/// It falls back to the secondary table only when that table already exists, so the lookup
	/// never creates one. The result stays null when neither table yields data.
	/// </summary>
	internal byte[] GetComplexData()
	{
		ushort id = 50089;
		byte[] data = shape.cejb().GetProperties().axwv(id);
		if (data == null && shape.cejb().GetSecondaryProperties() != null)
		{
			data = shape.cejb().GetOrCreateSecondaryProperties().axwv(id);
		}
		return data;
	}
	/// <summary>
	/// Calls axws with key 50089 on both tables, then stores the bytes as a Complex entry in the
	/// secondary table. That table is created if it is absent.
	/// </summary>
	internal void SetComplexData(byte[] data)
	{
		ushort id = 50089;
		shape.cejb().GetOrCreateSecondaryProperties().axws(id);
		shape.cejb().GetProperties().axws(id);
		shape.cejb().GetOrCreateSecondaryProperties().axwq(id, ColorSpace.Complex, data);
	}
	/// <summary>
	/// Creates the list on first call, so callers can always append blocks to the returned list.
	/// </summary>
	internal ArrayList GetExtraData()
	{
		if (extraData == null)
		{
			extraData = new ArrayList();
		}
		return extraData;
	}
	/// <summary>
	/// Copies only the parts the source actually has, checking the source's fields directly so that
	/// no empty tables or placement are created on the source. A null part in the source leaves
	/// this instance's part untouched. When options.cczi is set, the placement is copied whole.
	/// Otherwise a snapshot of the mode, the from and to columns and rows, and the rounded bounds
	/// is applied through SetExtendedProperties.
	/// </summary>
	internal void CopyFrom(ShapeDrawing source, CopyOptions options)
	{
		if (source.properties != null)
		{
			GetProperties().axwq(source.GetProperties());
		}
		if (source.secondaryProperties != null)
		{
			GetOrCreateSecondaryProperties().axwq(source.secondaryProperties);
		}
		if (source.placement != null)
		{
			if (options.cczi)
			{
				GetPlacement().CopyFrom(source.GetPlacement());
			}
			else
			{
				AnchorSnapshot snapshot = new AnchorSnapshot();
				snapshot.byos = source.GetPlacement().GetPlacementMode();
				snapshot.byox = source.GetPlacement().GetFromColumn();
				snapshot.byoz = source.GetPlacement().GetToColumn();
				snapshot.byoy = source.GetPlacement().GetFromRow();
				snapshot.bypa = source.GetPlacement().GetToRow();
				snapshot.byot = source.GetPlacement().GetLeftRounded();
				snapshot.byou = source.GetPlacement().GetTopRounded();
				snapshot.byov = source.GetPlacement().GetHeightRounded();
				snapshot.byow = source.GetPlacement().GetWidthRounded();
				GetPlacement().SetExtendedProperties(snapshot);
			}
			if (!options.cdaj())
			{
				// For a grouped source shape that passes ceiq, width and height are swapped and
				// left and top shift by half their difference, which keeps the center fixed. For
				// example, left 10, top 20, width 100, height 60 gives a difference of 40, so the
				// result is left 30, top 0, width 60, height 100, and the center stays at (60,
				// 50). An odd difference loses half a unit to integer division.
				if (options.cdat() == 0 && options.cdar() == ByteOrderMode.Swapped && source.shape.IsInGroup)
				{
					int width = GetPlacement().GetWidthRounded();
					int height = GetPlacement().GetHeightRounded();
					int difference = Math.Abs(width - height);
					if (width > height)
					{
						if (source.shape.ceiq())
						{
							GetPlacement().SetLeftRounded(GetPlacement().GetLeftRounded() + difference / 2);
							GetPlacement().SetTopRounded(GetPlacement().GetTopRounded() - difference / 2);
							GetPlacement().SetWidthRounded(height);
							GetPlacement().SetHeightRounded(width);
						}
					}
					else if (source.shape.ceiq())
					{
						GetPlacement().SetLeftRounded(GetPlacement().GetLeftRounded() - difference / 2);
						GetPlacement().SetTopRounded(GetPlacement().GetTopRounded() + difference / 2);
						GetPlacement().SetWidthRounded(height);
						GetPlacement().SetHeightRounded(width);
					}
				}
			}
		}
		if (source.shapeProperties != null)
		{
			// Copies the source's ShapeProperties into this instance's own ShapeProperties,
			// passing the same options.
			GetObjectRecord().CopyFrom(source.shapeProperties, options);
		}
		// Clones every block so that later edits to one drawing's arrays cannot reach the other.
		// The existing list is replaced, but an empty source list leaves it as it was.
		if (source.extraData != null && source.extraData.Count > 0)
		{
			extraData = new ArrayList();
			foreach (byte[] item in source.extraData)
			{
				byte[] copy = new byte[item.Length];
				Array.Copy(item, 0, copy, 0, copy.Length);
				extraData.Add(copy);
			}
		}
	}
	internal PropertyTable GetProperties()
	{
		if (properties == null)
		{
			properties = new PropertyTable(this);
		}
		return properties;
	}
	internal PropertyTable GetSecondaryProperties()
	{
		return secondaryProperties;
	}
	internal void ClearSecondaryProperties()
	{
		secondaryProperties = null;
	}
	internal PropertyTable GetOrCreateSecondaryProperties()
	{
		if (secondaryProperties == null)
		{
			secondaryProperties = new PropertyTable(this);
		}
		return secondaryProperties;
	}
	internal ObjectRecord3 GetAnchor()
	{
		return objectRecord;
	}
	internal DrawingObjectPosition GetPlacement()
	{
		if (placement == null)
		{
			placement = new DrawingObjectPosition(this);
		}
		return placement;
	}
	internal void SetPlacement(DrawingObjectPosition position)
	{
		placement = position;
	}
	internal ShapeProperties GetObjectRecord()
	{
		return shapeProperties;
	}
	/// <summary>
	/// Sums the payload sizes of the sub-records, adding 8 for each one's header. A group adds 24,
	/// which covers the 8-byte header plus the 16 bytes of bounds that WriteRecords writes. The
	/// placement is counted unless shape.cejf() holds, and shape.cein() adds another 8. The result
	/// becomes the length that WriteRecords writes into the container header.
	/// </summary>
	internal int GetRecordSize()
	{
		int size = 0;
		if (shapeProperties != null)
		{
			size += GetObjectRecord().GetBorderWidth() + 8;
		}
		if (!shape.cejf())
		{
			size += GetPlacement().GetRowHeight() + 8;
		}
		if (properties != null)
		{
			size += GetProperties().axws() + 8;
		}
		if (secondaryProperties != null && secondaryProperties.axwt() > 0)
		{
			size += secondaryProperties.axws() + 8;
		}
		if (shape.IsGroup)
		{
			size += 24;
		}
		if (shape.cein())
		{
			size += 8;
		}
		if (extraData != null)
		{
			foreach (byte[] item in extraData)
			{
				size += item.Length;
			}
		}
		return size;
	}
	/// <summary>
	/// Checks key 49478, the same key that ParsePaths reads as its segment array. Calling this
	/// creates the primary table if it does not exist yet.
	/// </summary>
	internal bool HasGeometryProperty()
	{
		if (GetProperties()[49478] == null)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Without a segment array, nothing is added to paths. In the vertex array, the first two bytes
	/// hold the count and points begin at offset 6. If bytes 4 and 5 are 240 and 255, each point is
	/// two 16-bit values; otherwise each point is two 32-bit values. For example, three short
	/// points take 6 + 12 = 18 bytes. WritePaths produces the same layout.
	/// </summary>
	internal void ParsePaths(ShapePathCollection paths)
	{
		CellRecord3 verticesRecord = GetProperties()[49477];
		CellRecord3 segmentsRecord = GetProperties()[49478];
		if (segmentsRecord == null)
		{
			return;
		}
		ShapePathPointCollection points = new ShapePathPointCollection();
		if (verticesRecord != null)
		{
			byte[] vertices = (byte[])verticesRecord.bpxu();
			int vertexCount = BitConverter.ToUInt16(vertices, 0);
			bool isShortPoint = false;
			if (vertices[4] == 240 && vertices[5] == 255)
			{
				isShortPoint = true;
			}
			int offset = 6;
			for (int i = 0; i < vertexCount; i++)
			{
				if (isShortPoint)
				{
					points.cemm(new ShapePathPoint(BitConverter.ToInt16(vertices, offset), BitConverter.ToInt16(vertices, offset + 2)));
					offset += 4;
				}
				else
				{
					points.cemm(new ShapePathPoint(BitConverter.ToInt32(vertices, offset), BitConverter.ToInt32(vertices, offset + 4)));
					offset += 8;
				}
			}
		}
		byte[] segments = (byte[])segmentsRecord.bpxu();
		int segmentCount = BitConverter.ToUInt16(segments, 0);
		int position = 6;
		int pointIndex = 0;
		ShapePath shapePath = new ShapePath();
		for (int j = 0; j < segmentCount; j++)
		{
			// Each segment is one little-endian 16-bit word: the top 3 bits give the type code
			// passed to AlignmentCode.lev, and the low 13 bits give the repeat count. For example,
			// the bytes 1, 32 decode to code 1 with count 1. An unknown type is skipped, but
			// position still advances by 2.
			ShapePathType pathType = AlignmentCode.lev((segments[position + 1] & 0xE0) >> 5);
			if (pathType != ShapePathType.Unknown)
			{
				int repeatCount = ((segments[position + 1] & 0x1F) << 8) + segments[position];
				switch (pathType)
				{
				// Ends the current path, adds it to paths and starts a new one. It also moves
				// pointIndex past the current point.
				case ShapePathType.End:
				{
					ShapeSegmentPath endSegment = new ShapeSegmentPath(ShapePathType.End);
					shapePath.celv(endSegment);
					pointIndex++;
					paths.cemc(shapePath);
					shapePath = new ShapePath();
					break;
				}
				// Takes the current point without advancing, so the next LineTo or curve starts
				// from this same point.
				case ShapePathType.MoveTo:
				{
					ShapeSegmentPath moveSegment = new ShapeSegmentPath(ShapePathType.MoveTo);
					moveSegment.Points.cemm(points[pointIndex]);
					shapePath.celv(moveSegment);
					break;
				}
				// Each repetition uses the current point and the next one, leaving pointIndex on
				// the end point so that consecutive segments share points. If too few points
				// remain, paths is cleared and the remaining repetitions stop.
				case ShapePathType.LineTo:
					for (int k = 0; k < repeatCount; k++)
					{
						if (pointIndex + 1 > points.Count - 1)
						{
							paths.Clear();
							break;
						}
						ShapeSegmentPath segment = new ShapeSegmentPath(ShapePathType.LineTo);
						segment.Points.cemm(points[pointIndex++]);
						segment.Points.cemm(points[pointIndex]);
						shapePath.celv(segment);
					}
					break;
				// Each curve uses four points, and its first point is shared with the previous
				// end. Starting at index 0 with four points, it takes points 0 to 3 and leaves
				// pointIndex at 3.
				case ShapePathType.CubicBezierCurveTo:
				{
					for (int l = 0; l < repeatCount; l++)
					{
						if (pointIndex + 3 > points.Count - 1)
						{
							paths.Clear();
							break;
						}
						ShapeSegmentPath segment = new ShapeSegmentPath(ShapePathType.CubicBezierCurveTo);
						segment.Points.cemm(points[pointIndex++]);
						segment.Points.cemm(points[pointIndex++]);
						segment.Points.cemm(points[pointIndex++]);
						segment.Points.cemm(points[pointIndex]);
						shapePath.celv(segment);
					}
					break;
				}
				case ShapePathType.Close:
				{
					ShapeSegmentPath segment = new ShapeSegmentPath(ShapePathType.Close);
					shapePath.celv(segment);
					break;
				}
				// The low 5 bits select the escape: 10 sets celp to None and clears celo, and 11
				// clears celq and celo. Any other code is ignored.
				case ShapePathType.Escape:
				{
					int escapeCode = segments[position + 1] & 0x1F;
					if (escapeCode == 10)
					{
						shapePath.celp = PathFillMode.None;
						shapePath.celo = false;
					}
					else if (escapeCode == 11)
					{
						shapePath.celq = false;
						shapePath.celo = false;
					}
					break;
				}
				}
			}
			position += 2;
		}
	}
	/// <summary>
	/// Geometry is written only for a NotPrimitive shape whose custom geometry has a path
	/// collection. After cemc() is called on that collection, keys 320 to 324 are set as Simple
	/// values: two zeros, then celz, cely and 4. Points are then flattened without repeating shared
	/// starts. A MoveTo contributes only when it is a path's first segment, a LineTo contributes
	/// its end point, and a curve contributes its last three points, which mirrors how ParsePaths
	/// shares points.
	/// </summary>
	internal void WritePaths(SaveOptions options)
	{
		Aspose.Cells.Drawing.Geometry geometry = shape.ceke();
		if (shape.AutoShapeType == AutoShapeType.NotPrimitive && geometry != null && geometry.agzu() && ((CustomGeometry)geometry).cdjp() != null)
		{
			ShapePathCollection shapePathCollection = ((CustomGeometry)geometry).cdjp();
			shapePathCollection.cemc();
			GetProperties().axwq(320, ColorSpace.Simple, 0);
			GetProperties().axwq(321, ColorSpace.Simple, 0);
			GetProperties().axwq(322, ColorSpace.Simple, (int)shapePathCollection.celz);
			GetProperties().axwq(323, ColorSpace.Simple, (int)shapePathCollection.cely);
			GetProperties().axwq(324, ColorSpace.Simple, 4);
			ShapePathPointCollection points = new ShapePathPointCollection();
			for (int i = 0; i < shapePathCollection.Count; i++)
			{
				ShapePath shapePath = shapePathCollection[i];
				for (int j = 0; j < shapePath.PathSegments.Count; j++)
				{
					ShapeSegmentPath segment = shapePath.PathSegments[j];
					switch (segment.Type)
					{
					case ShapePathType.MoveTo:
						if (j == 0)
						{
							points.cemm(segment.Points[0]);
						}
						break;
					case ShapePathType.LineTo:
						points.cemm(segment.Points[1]);
						break;
					case ShapePathType.CubicBezierCurveTo:
						points.cemm(segment.Points[1]);
						points.cemm(segment.Points[2]);
						points.cemm(segment.Points[3]);
						break;
					}
				}
			}
			// When there are no points, no vertex array is written. The count is written twice,
			// followed by either the 240, 255 marker (cema set, 16-bit coordinates) or an element
			// size of 8 (32-bit coordinates). For example, three points in 32-bit mode need 8 * 3
			// + 6 = 30 bytes.
			if (points.Count > 0)
			{
				byte[] vertices;
				if (shapePathCollection.cema)
				{
					vertices = new byte[4 * points.Count + 6];
				}
				else
				{
					vertices = new byte[8 * points.Count + 6];
				}
				Array.Copy(BitConverter.GetBytes(points.Count), 0, vertices, 0, 2);
				Array.Copy(BitConverter.GetBytes(points.Count), 0, vertices, 2, 2);
				if (shapePathCollection.cema)
				{
					vertices[4] = 240;
					vertices[5] = 255;
				}
				else
				{
					Array.Copy(BitConverter.GetBytes(8), 0, vertices, 4, 2);
				}
				int offset = 6;
				for (int k = 0; k < points.Count; k++)
				{
					ShapePathPoint point = points[k];
					if (shapePathCollection.cema)
					{
						Array.Copy(BitConverter.GetBytes(point.X), 0, vertices, offset, 2);
						Array.Copy(BitConverter.GetBytes(point.Y), 0, vertices, offset + 2, 2);
						offset += 4;
					}
					else
					{
						Array.Copy(BitConverter.GetBytes(point.X), 0, vertices, offset, 4);
						Array.Copy(BitConverter.GetBytes(point.Y), 0, vertices, offset + 4, 4);
						offset += 8;
					}
				}
				GetProperties().axwq(49477, ColorSpace.Array, vertices);
			}
			// cemb() gives the byte size of the segment array, so the segment count is half of it,
			// and each element is 2 bytes. Each segment becomes one word, (typeCode << 13) +
			// repeatCount, with a count of 1 for LineTo, curve and Close and 0 for the rest. For
			// example, code 1 gives 8193, stored as the bytes 1 and 32, which ParsePaths splits
			// back into code 1 and count 1.
			byte[] segmentData = new byte[shapePathCollection.cemb() + 6];
			int segmentCount = shapePathCollection.cemb() / 2;
			Array.Copy(BitConverter.GetBytes(segmentCount), 0, segmentData, 0, 2);
			Array.Copy(BitConverter.GetBytes(segmentCount), 0, segmentData, 2, 2);
			Array.Copy(BitConverter.GetBytes(2), 0, segmentData, 4, 2);
			int position = 6;
			for (int l = 0; l < shapePathCollection.Count; l++)
			{
				ShapePath path = shapePathCollection[l];
				for (int m = 0; m < path.PathSegments.Count; m++)
				{
					ShapeSegmentPath pathSegment = path.PathSegments[m];
					int repeatCount = 0;
					int typeCode = AlignmentCode.leq(pathSegment.Type);
					switch (pathSegment.Type)
					{
					case ShapePathType.LineTo:
						repeatCount = 1;
						break;
					case ShapePathType.CubicBezierCurveTo:
						repeatCount = 1;
						break;
					case ShapePathType.Close:
						repeatCount = 1;
						break;
					}
					Array.Copy(BitConverter.GetBytes((typeCode << 13) + repeatCount), 0, segmentData, position, 2);
					position += 2;
				}
			}
			GetProperties().axwq(49478, ColorSpace.Array, segmentData);
		}
		// This part runs whether or not geometry was written. When shape.cehn is null, the
		// formatter is applied to cehm. The fill path depends on cerv, and the line is written
		// unless cehc is set with no bhmv line data. Finally SerializeShape stores its bytes as
		// complex data.
		ShapeFormatter formatter = new ShapeFormatter(shape);
		if (shape.cehn == null)
		{
			formatter.benj(shape.cehm);
		}
		if (shape.cehm != null && shape.cehm.TextAlignment.cerv != null)
		{
			WriteTextFill();
		}
		else
		{
			WriteFill();
		}
		if (!shape.cehc || (shape.cehb != null && shape.cehb.bhmv != null))
		{
			MsoLineFormatHelper msoLineFormatHelper = new MsoLineFormatHelper(shape);
			msoLineFormatHelper.ceaa(shape.ceih());
		}
		SerializeShape(true, options);
	}
	/// <summary>
	/// Returns true when either text overflow setting is Overflow, or when cehc is not set and
	/// margins are automatic.
	/// </summary>
	private bool HasTextOverflow()
	{
		if (shape.cehm != null)
		{
			if (shape.cehm.TextAlignment.TextVerticalOverflow == TextOverflowType.Overflow || shape.cehm.TextAlignment.TextHorizontalOverflow == TextOverflowType.Overflow)
			{
				return true;
			}
			if (!shape.cehc && shape.cehm.TextAlignment.IsAutoMargin)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns null when cehc is set. It also returns null for every type other than SmartArt,
	/// CustomXml, a ceij shape or an equation, except a Rectangle or TextBox whose text overflows.
	/// A null options value gets default XlsSaveOptions. Options of any other kind are copied
	/// through cdfm into new Excel97To2003 options. When storeData is true, the bytes also go
	/// through SetComplexData, so GetComplexData returns them later.
	/// </summary>
	internal byte[] SerializeShape(bool storeData, SaveOptions options)
	{
		if (shape.cehc)
		{
			return null;
		}
		MsoDrawingType msoDrawingType = shape.MsoDrawingType;
		if (msoDrawingType != MsoDrawingType.SmartArt && msoDrawingType != MsoDrawingType.CustomXml && !shape.ceij() && !shape.IsEquation)
		{
			msoDrawingType = shape.MsoDrawingType;
			if (msoDrawingType == MsoDrawingType.Rectangle || msoDrawingType == MsoDrawingType.TextBox)
			{
				if (!HasTextOverflow())
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		XlsSaveOptions xlsSaveOptions;
		if (options == null)
		{
			xlsSaveOptions = new XlsSaveOptions();
		}
		else
		{
			xlsSaveOptions = options as XlsSaveOptions;
			if (xlsSaveOptions == null)
			{
				xlsSaveOptions = new XlsSaveOptions(SaveFormat.Excel97To2003);
				xlsSaveOptions.cdfm(options);
			}
		}
		MemoryStream memoryStream = new MemoryStream();
		ShapeWriter2.anhk(shape, memoryStream, storeData, xlsSaveOptions);
		memoryStream.Flush();
		byte[] data = memoryStream.ToArray();
		memoryStream.Close();
		if (storeData)
		{
			SetComplexData(data);
		}
		return data;
	}
	private void WriteTextFill()
	{
	}
	/// <summary>
	/// Sets key 384 to 447 through the two-argument axwq.
	/// </summary>
	private void WriteFillFlags()
	{
		GetProperties().axwq(384, 447);
	}
	/// <summary>
	/// When no fill format is returned, nothing is written, not even the flags. Automatic writes a
	/// fixed value at key 385 and, for shapes other than arcs, pictures and OLE objects that have
	/// ceib().blag, a solid fill in that color. None writes 1048576 at key 447. A pattern fill is
	/// written only when its pattern maps to non-null bytes. A texture uses Picture when its type
	/// is Unknown; an index in cevj other than -1 is written plus one, so index 0 becomes 1.
	/// </summary>
	private void WriteFill()
	{
		FillFormat fillFormat = shape.ceia(ShapeFormatQuery.Fill, true);
		if (fillFormat == null)
		{
			return;
		}
		WriteFillFlags();
		MsoFillFormatHelper msoFillFormatHelper = new MsoFillFormatHelper(shape, GetProperties(), shape.ceja().cjet());
		if (fillFormat.FillType == FillType.Automatic)
		{
			GetProperties().axwq(385, ColorSpace.Simple, 134217793);
			MsoDrawingType drawingType = shape.MsoDrawingType;
			if (drawingType != MsoDrawingType.Arc && drawingType != MsoDrawingType.Picture && drawingType != MsoDrawingType.OleObject && shape.ceib() != null && shape.ceib().blag != null)
			{
				msoFillFormatHelper.cduy(GradientKind.Solid);
				msoFillFormatHelper.ForeColor = shape.ceib().blag.bpzu.bfar(shape.ceja().cjet());
			}
		}
		else if (fillFormat.FillType == FillType.None)
		{
			GetProperties().axwq(447, ColorSpace.Simple, 1048576);
		}
		else if (fillFormat.FillType == FillType.Solid)
		{
			msoFillFormatHelper.cduy(GradientKind.Solid);
			msoFillFormatHelper.ForeColor = fillFormat.SolidFill.Color;
			msoFillFormatHelper.ForeColorTransparency = fillFormat.SolidFill.Transparency;
		}
		else if (fillFormat.FillType == FillType.Pattern)
		{
			byte[] pattern = MsoFillFormatHelper.cduy(fillFormat.PatternFill.Pattern);
			if (pattern != null)
			{
				msoFillFormatHelper.cduy(GradientKind.Pattern);
				msoFillFormatHelper.cduy(pattern);
				msoFillFormatHelper.ForeColor = fillFormat.PatternFill.ForegroundColor;
				msoFillFormatHelper.ForeColorTransparency = fillFormat.PatternFill.ForeTransparency;
				msoFillFormatHelper.BackColor = fillFormat.PatternFill.BackgroundColor;
				msoFillFormatHelper.cdva(fillFormat.PatternFill.BackTransparency);
			}
		}
		else if (fillFormat.FillType == FillType.Texture)
		{
			TextureFill textureFill = fillFormat.TextureFill;
			if (textureFill.Type == TextureType.Unknown)
			{
				msoFillFormatHelper.cduy(GradientKind.Picture);
			}
			else
			{
				msoFillFormatHelper.cduy(GradientKind.Texture);
			}
			if (textureFill.cevj != -1)
			{
				msoFillFormatHelper.cdvi(textureFill.cevj + 1);
			}
			else if (textureFill.cevn() != null)
			{
				msoFillFormatHelper.cduy(textureFill.cevn().cjrb);
			}
			msoFillFormatHelper.ForeColorTransparency = textureFill.Transparency;
		}
		else if (fillFormat.FillType == FillType.Gradient)
		{
			// The first gradient stop supplies the fore color and the last stop the back color.
			// The center position is divided by 100, so 50 becomes 0.5. Only the path percentages
			// that are non-zero are written, and abfo adds a fixed cdvk value.
			GradientFill gradientFill = fillFormat.GradientFill;
			Workbook workbook = gradientFill.cdrs;
			GradientFillInfo gradientInfo = new GradientFillInfo(gradientFill);
			if (gradientInfo.stopData != null)
			{
				msoFillFormatHelper.cduz(gradientInfo.stopData);
			}
			msoFillFormatHelper.cduy(GradientKind.Shade);
			GradientStop gradientStop = gradientInfo.GetFirstStop();
			msoFillFormatHelper.ForeColor = gradientStop.cdsl.bfar(workbook);
			msoFillFormatHelper.ForeColorTransparency = gradientStop.Transparency;
			gradientStop = gradientInfo.GetLastStop();
			msoFillFormatHelper.BackColor = gradientStop.cdsl.bfar(workbook);
			msoFillFormatHelper.cdva(gradientStop.Transparency);
			msoFillFormatHelper.cduy((float)gradientInfo.GetLinearAngle());
			msoFillFormatHelper.cduz((float)gradientInfo.GetCenterPosition() / 100f);
			double[] percentages = gradientInfo.GetPathPercentages();
			if (percentages != null)
			{
				if (percentages[0] != 0.0)
				{
					msoFillFormatHelper.cdvc((float)percentages[0]);
				}
				if (percentages[1] != 0.0)
				{
					msoFillFormatHelper.cdvd((float)percentages[1]);
				}
				if (percentages[2] != 0.0)
				{
					msoFillFormatHelper.cdvi((float)percentages[2]);
				}
				if (percentages[3] != 0.0)
				{
					msoFillFormatHelper.cdvj((float)percentages[3]);
				}
			}
			if (gradientInfo.abfo)
			{
				msoFillFormatHelper.cdvk(1073741827);
			}
		}
	}
	/// <summary>
	/// Writes the 8-byte container header, with the bytes 15 and then 4, 240, followed by
	/// GetRecordSize() as a 32-bit length. The sub-records follow in the order group bounds,
	/// ShapeProperties, primary table, secondary table and extra blocks. Returns the offset just
	/// past the last byte written, so the caller can continue from there.
	/// </summary>
	internal int WriteRecords(byte[] buffer, int offset, Bounds bounds)
	{
		buffer[offset] = 15;
		buffer[offset + 2] = 4;
		buffer[offset + 3] = 240;
		Array.Copy(BitConverter.GetBytes(GetRecordSize()), 0, buffer, offset + 4, 4);
		offset += 8;
		if (shape.IsGroup)
		{
			// The length byte 16 matches the four 32-bit values taken from bounds that follow the
			// header.
			buffer[offset] = 1;
			buffer[offset + 2] = 9;
			buffer[offset + 3] = 240;
			buffer[offset + 4] = 16;
			offset += 8;
			Array.Copy(BitConverter.GetBytes((int)bounds.minX), 0, buffer, offset, 4);
			Array.Copy(BitConverter.GetBytes((int)bounds.maxX), 0, buffer, offset + 4, 4);
			Array.Copy(BitConverter.GetBytes((int)(bounds.minY + bounds.minX)), 0, buffer, offset + 8, 4);
			Array.Copy(BitConverter.GetBytes((int)(bounds.maxY + bounds.maxX)), 0, buffer, offset + 12, 4);
			offset += 16;
		}
		if (shapeProperties != null)
		{
			// The first word packs 2 into the low 4 bits and GetColumnOffset() above them, so an
			// offset of 3 gives 50. An 8-byte payload holding GetId() and GetOptions() follows.
			Array.Copy(BitConverter.GetBytes((ushort)(2 | (GetObjectRecord().GetColumnOffset() << 4))), 0, buffer, offset, 2);
			buffer[offset + 2] = 10;
			buffer[offset + 3] = 240;
			buffer[offset + 4] = 8;
			offset += 8;
			Array.Copy(BitConverter.GetBytes(GetObjectRecord().GetId()), 0, buffer, offset, 4);
			Array.Copy(BitConverter.GetBytes(GetObjectRecord().GetOptions()), 0, buffer, offset + 4, 4);
			offset += 8;
		}
		if (properties != null)
		{
			offset += GetProperties().axwq(shape, buffer, offset, false);
		}
		if (secondaryProperties != null && secondaryProperties.axwt() > 0)
		{
			// The last argument tells axwq which table it is writing: false for the primary table,
			// true for the secondary one.
			offset += secondaryProperties.axwq(shape, buffer, offset, true);
		}
		if (extraData != null)
		{
			foreach (byte[] item in extraData)
			{
				Array.Copy(item, 0, buffer, offset, item.Length);
				offset += item.Length;
			}
		}
		return offset;
	}
}
