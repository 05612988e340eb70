/*
 * Writes a shape-properties element for a chart element or shape, with fill, line, effect list,
 * text body and 3-D scene children in that order. WriteProperties wraps a property collection in a
 * context and calls Write, which writes nothing and returns false when there is no fill, no
 * non-automatic line and nothing HasEffects counts. For a chart point, a missing fill, line,
 * effect list, text body or scene falls back to the parent series, and the last three are copied
 * into the point's own collection. The two constructors differ only in where ResolveTextureId gets
 * texture ids.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class DrawingContext
{
	[FieldFlag]
	private ChartExportContext chartContext;

	[FieldFlag]
	private ShapePropertyCollection shapeProperties;

	[FieldFlag]
	private Workbook workbook;

	/// <summary>
	/// Set only by the ShapeContext constructor and read only in ResolveTextureId.
	/// </summary>
	private bool isShapeMode;

	[FieldFlag]
	private ShapeContext shapeContext;

	private DrawingContext(ChartExportContext context, ShapePropertyCollection properties)
	{
		this.chartContext = context;
		this.workbook = context.GetContext().camw;
		this.shapeProperties = properties;
	}

	internal DrawingContext(ShapeContext context)
	{
		this.isShapeMode = true;
		this.shapeContext = context;
		this.workbook = context.relations.camw;
	}

	/// <summary>
	/// A null collection writes nothing and returns false; otherwise Write's result tells whether
	/// an element was written.
	/// </summary>
	internal static bool WriteProperties(XmlStreamWriter writer, ChartExportContext context, ShapePropertyCollection properties)
	{
		if (properties != null)
		{
			DrawingContext drawingContext = new DrawingContext(context, properties);
			return drawingContext.Write(writer);
		}
		return false;
	}

	private bool Write(XmlStreamWriter writer)
	{
		// Nothing is written when the workbook's cisg.aocx() is true.
		if (this.workbook.cisg.aocx())
		{
			return false;
		}
		Area area = this.shapeProperties.ceng();
		Line line;
		line = this.shapeProperties.ceni();
		// A scatter series with no line of its own takes the line from series.ccng().bnbo().
		if (line == null && this.shapeProperties.cemq == SeriesKind.Series)
		{
			Series series = (Series)this.shapeProperties.cemp;
			if (series.Type == ChartType.Scatter)
			{
				line = series.ccng().bnbo();
			}
		}
		bool hasFill = this.HasFill(area);
		bool hasLine = line != null && !line.IsAuto;
		// For a chart point, the series fallbacks below run only after the point's own properties
		// pass this check.
		if (!hasFill && !hasLine && !this.HasEffects())
		{
			return false;
		}
		writer.WriteStartElement(StringTable.xjd(-301127549), null);
		// The series value is used only when the point has none of its own, and only if HasFill
		// would also accept the series fill.
		if (hasFill)
		{
			WriteFill(writer, area.FillFormat);
		}
		else if (this.shapeProperties.cemq == SeriesKind.ChartPoint && this.shapeProperties.cemp is ChartPoint)
		{
			Series pointSeries = ((ChartPoint)this.shapeProperties.cemp).ccdc();
			if (pointSeries != null)
			{
				Area seriesArea = pointSeries.ShapeProperties.ceng();
				if (seriesArea != null && this.HasFill(seriesArea))
				{
					WriteFill(writer, seriesArea.FillFormat);
				}
			}
		}
		if (hasLine)
		{
			WriteLine(writer, line);
		}
		else if (this.shapeProperties.cemq == SeriesKind.ChartPoint && this.shapeProperties.cemp is ChartPoint)
		{
			Series pointSeries = ((ChartPoint)this.shapeProperties.cemp).ccdc();
			if (pointSeries != null)
			{
				Line seriesLine = pointSeries.ShapeProperties.ceni();
				if (seriesLine != null && !seriesLine.IsAuto)
				{
					WriteLine(writer, seriesLine);
				}
			}
		}
		// Copying the series' effects through cend().buep and then reading them back means the
		// point keeps this copy after writing.
		EffectList effects = this.shapeProperties.cenc();
		if (effects == null || effects.bueq())
		{
			if (this.shapeProperties.cemq == SeriesKind.ChartPoint && this.shapeProperties.cemp is ChartPoint)
			{
				Series pointSeries = ((ChartPoint)this.shapeProperties.cemp).ccdc();
				if (pointSeries != null)
				{
					EffectList seriesEffects = pointSeries.ShapeProperties.cenc();
					if (seriesEffects != null && !seriesEffects.bueq())
					{
						this.shapeProperties.cend().buep(seriesEffects, null);
						effects = this.shapeProperties.cenc();
					}
				}
			}
		}
		// The effect list, text body and scene are passed to the serializer even when null.
		ShapeSerializer.WriteEffectList(writer, effects);
		WriteTextBodyProperties(writer);
		WriteScene3DProperties(writer);
		writer.WriteFullEndElement();
		return true;
	}

	private bool HasEffects()
	{
		// Effects count only when the list exists and bueq() is false; a text body or scene on its
		// own also counts.
		if ((this.shapeProperties.cenc() == null || this.shapeProperties.cenc().bueq()) && this.shapeProperties.cena() == null && this.shapeProperties.cemx() == null)
		{
			return false;
		}
		return true;
	}

	[BoolFlag(true)]
	private void WriteScene3DProperties(XmlStreamWriter writer)
	{
		Scene3D scene = this.shapeProperties.cemx();
		// A chart point with no scene copies its series' scene into its own properties via
		// cemy().ayaq before writing.
		if (scene == null && this.shapeProperties.cemq == SeriesKind.ChartPoint && this.shapeProperties.cemp is ChartPoint)
		{
			Series series = ((ChartPoint)this.shapeProperties.cemp).ccdc();
			if (series != null)
			{
				Scene3D seriesScene = series.ShapeProperties.cemx();
				if (seriesScene != null)
				{
					this.shapeProperties.cemy().ayaq(seriesScene);
					scene = this.shapeProperties.cemx();
				}
			}
		}
		ShapeSerializer.WriteScene3D(writer, scene);
	}

	private void WriteTextBodyProperties(XmlStreamWriter writer)
	{
		TextBody textBody = this.shapeProperties.cena();
		// A chart point without a text body copies the series' text body into its own properties
		// through cenb().CopyFrom.
		if (textBody == null && this.shapeProperties.cemq == SeriesKind.ChartPoint && this.shapeProperties.cemp is ChartPoint)
		{
			Series series = ((ChartPoint)this.shapeProperties.cemp).ccdc();
			if (series != null)
			{
				TextBody seriesTextBody = series.ShapeProperties.cena();
				if (seriesTextBody != null)
				{
					this.shapeProperties.cenb().CopyFrom(seriesTextBody);
					textBody = this.shapeProperties.cena();
				}
			}
		}
		ShapeSerializer.WriteTextBody(writer, textBody);
	}

	private bool HasFill(Area area)
	{
		// Automatic formatting counts as no fill, and so does a solid pattern fill whose
		// PatternFill.ceco.bfas() is true.
		bool hasFill = area != null && area.Formatting != FormattingType.Automatic;
		if (hasFill && area.FillFormat.FillType == FillType.Pattern && area.FillFormat.Pattern == FillPattern.Solid && area.FillFormat.PatternFill.ceco.bfas())
		{
			hasFill = false;
		}
		return hasFill;
	}

	internal void WriteFill(XmlStreamWriter writer, FillFormat fill)
	{
		// None and Group write an empty element; a fill type not listed here writes nothing.
		if (fill.FillType == FillType.None)
		{
			writer.WriteElement(StringTable.xjd(-301129507), null);
			return;
		}
		if (fill.FillType == FillType.Group)
		{
			writer.WriteElement(StringTable.xjd(-301131083), null);
			return;
		}
		if (fill.FillType == FillType.Gradient)
		{
			GradientFill gradientFill = fill.GradientFill;
			ShapeSerializer.WriteGradientFill(writer, gradientFill, workbook);
			return;
		}
		if (fill.FillType == FillType.Pattern)
		{
			ShapeSerializer.WritePatternFill(writer, fill.PatternFill, workbook);
			return;
		}
		if (fill.FillType == FillType.Texture)
		{
			// Textures are written by reference, using the id from ResolveTextureId.
			ShapeSerializer.WriteTextureFill(writer, fill.TextureFill, ResolveTextureId(fill.TextureFill));
			return;
		}
		if (fill.FillType == FillType.Solid)
		{
			ShapeSerializer.WriteSolidFill(writer, fill.SolidFill, workbook);
		}
	}

	internal string ResolveTextureId(TextureFill texture)
	{
		string result = null;
		// Shape mode gets the id from the shape context's vjc; chart mode has the chart export
		// context write the texture and return its id.
		if (isShapeMode)
		{
			result = shapeContext.context.vjc(texture);
		}
		else
		{
			result = chartContext.WriteTexture(texture);
		}
		return result;
	}

	[BoolFlag(true)]
	private void WriteLine(XmlStreamWriter writer, Line line)
	{
		writer.WriteStartElement(StringTable.xjd(-301131099), null);
		object value = null;
		// Width is written only when cdtq() is true, converted to EMU at 12700 per point, so a 2
		// pt line becomes 25400 before adba formats it.
		if (line.cdtq())
		{
			string width = EnumStringConverter.adba(UnitConverter3.PointsToEmu(line.WeightPt));
			writer.WriteEscapedAttribute(StringTable.xjd(-301377936), width);
		}
		// Cap and compound attributes are written only for visible lines, and each only when its
		// property is set.
		if (line.IsVisible)
		{
			value = line.cdtj().xmp(PropertyKey.CapType);
			if (value != null)
			{
				LineCapType lineCapType = (LineCapType)value;
				writer.WriteEscapedAttribute(StringTable.xjd(-301318955), EnumText.awfp(lineCapType));
			}
			value = line.cdtj().xmp(PropertyKey.CompoundType);
			if (value != null)
			{
				MsoLineStyle msoLineStyle = (MsoLineStyle)value;
				writer.WriteEscapedAttribute(StringTable.xjd(-301131118), EnumStringConverter.FormatMsoLineStyle(msoLineStyle));
			}
		}
		// The fill child is picked in this order: no-fill for an invisible line, a pattern for the
		// three gray styles, a gradient when present, then solid when the color is not empty; any
		// other line gets no fill child.
		if (!line.IsVisible)
		{
			writer.WriteElement(StringTable.xjd(-301129507), null);
		}
		else if (line.Style == LineType.LightGray || line.Style == LineType.MediumGray || line.Style == LineType.DarkGray)
		{
			WritePatternLine(writer, line);
		}
		else if (line.FormattingType == ChartLineFormattingType.Gradient && line.GradientFill != null)
		{
			ShapeSerializer.WriteGradientFill(writer, line.GradientFill, workbook);
		}
		else if (line.FormattingType == ChartLineFormattingType.Solid && !line.Color.IsEmpty)
		{
			WriteSolidLineFill(writer, line);
		}
		// Presence of the DashType property decides whether the dash element is written, but the
		// value comes from line.DashType.
		value = line.cdtj().xmp(PropertyKey.DashType);
		if (value != null)
		{
			string text = EnumText.awfp(line.DashType);
			WriteColorElement(writer, StringTable.xjd(-301288514), StringTable.xjd(-301131121), text);
		}
		WriteLineJoin(writer, line);
		WriteArrowhead(writer, line, true);
		WriteArrowhead(writer, line, false);
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteArrowhead(XmlStreamWriter writer, Line line, bool isBegin)
	{
		object style = null;
		object width = null;
		object length = null;
		string str;
		if (isBegin)
		{
			style = line.cdtj().xmp(PropertyKey.BeginArrowheadStyle);
			width = line.cdtj().xmp(PropertyKey.BeginArrowheadWidth);
			length = line.cdtj().xmp(PropertyKey.BeginArrowheadLength);
			str = StringTable.xjd(-301131016);
		}
		else
		{
			style = line.cdtj().xmp(PropertyKey.EndArrowheadStyle);
			width = line.cdtj().xmp(PropertyKey.EndArrowheadWidth);
			length = line.cdtj().xmp(PropertyKey.EndArrowheadLength);
			str = StringTable.xjd(-301131030);
		}
		// Begin and end share this code and differ only in property keys and the suffix on the
		// element name; the element needs at least one set value, and each attribute is written
		// only when its own value is set.
		if (length != null || style != null || width != null)
		{
			writer.WriteStartElement(StringTable.xjd(-301131036) + str, null);
			if (style != null)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301357884), EnumText.awfp((MsoArrowheadStyle)style));
			}
			if (width != null)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301377936), EnumText.awfp((MsoArrowheadWidth)width));
			}
			if (length != null)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301131053), EnumText.awfp((MsoArrowheadLength)length));
			}
			writer.WriteFullEndElement();
		}
	}

	[BoolFlag(true)]
	private void WriteLineJoin(XmlStreamWriter writer, Line line)
	{
		object value = line.cdtj().xmp(PropertyKey.JoinType);
		if (value != null)
		{
			LineJoinType lineJoinType = (LineJoinType)value;
			// Bevel and round write an empty element, miter writes one fixed attribute value, and
			// any other join type writes nothing.
			switch (lineJoinType)
			{
			case LineJoinType.Bevel:
				writer.WriteElement(StringTable.xjd(-301131063), null);
				break;
			case LineJoinType.Miter:
				writer.WriteStartElement(StringTable.xjd(-301131205), null);
				writer.WriteEscapedAttribute(StringTable.xjd(-301418325), StringTable.xjd(-301131211));
				writer.WriteFullEndElement();
				break;
			case LineJoinType.Round:
				writer.WriteElement(StringTable.xjd(-301131232), null);
				break;
			}
		}
	}

	private void WriteSolidLineFill(XmlStreamWriter writer, Line line)
	{
		writer.WriteStartElement(StringTable.xjd(-301083272), null);
		// The color comes from line.cdtd and is passed to WriteColorWithTint with -1.
		ShapeSerializer.WriteColorWithTint(writer, line.cdtd, -1, workbook);
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WritePatternLine(XmlStreamWriter writer, Line line)
	{
		// LightGray keeps the default value; MediumGray and DarkGray replace it.
		string value = StringTable.xjd(-301131246);
		if (line.Style == LineType.MediumGray)
		{
			value = StringTable.xjd(-301131250);
		}
		else if (line.Style == LineType.DarkGray)
		{
			value = StringTable.xjd(-301131142);
		}
		writer.WriteStartElement(StringTable.xjd(-301131146), null);
		writer.WriteEscapedAttribute(StringTable.xjd(-301127190), value);
		writer.WriteStartElement(StringTable.xjd(-301131163), null);
		WriteColorElement(writer, StringTable.xjd(-301288514), StringTable.xjd(-301131177), StringTable.xjd(-301449528));
		writer.WriteFullEndElement();
		writer.WriteStartElement(StringTable.xjd(-301131199), null);
		WriteColorElement(writer, StringTable.xjd(-301288514), StringTable.xjd(-301131177), StringTable.xjd(-301130829));
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private static void WriteColorElement(XmlStreamWriter writer, string prefix, string name, string value)
	{
		// The element name is prefix, then a fixed string, then name, and the element holds one
		// attribute set to value.
		writer.WriteStartElement(prefix + StringTable.xjd(-301351153) + name, null);
		writer.WriteEscapedAttribute(StringTable.xjd(-301377566), value);
		writer.WriteFullEndElement();
	}
}
