/*
 * Serialises the fill and shadow values of one Fill to an XmlStreamWriter, one element per value.
 * WriteAll calls each writer method in a fixed order: fill colours and pattern, then shadow
 * colours and pattern, the four transparencies, and then shadow type, offsets, oblique angle,
 * scale factor, ShapeShdwShow and blur. Each method can also be called on its own. Colours go
 * through WriteColorValueElement, patterns through WriteIntValueElement and numeric values through
 * WriteDoubleValueElement.
 */
using Aspose.Diagram;

internal sealed class FillShadowWriter
{
	/// <summary>
	/// Source of every value, read at the moment each method runs, so changes made to it before a
	/// call show up in the output.
	/// </summary>
	private Fill fill;

	private XmlStreamWriter writer;

	internal FillShadowWriter(Fill fill, XmlStreamWriter writer)
	{
		this.fill = fill;
		this.writer = writer;
	}

	/// <summary>
	/// The call order here is the output order; reordering these calls changes the sequence of
	/// written elements.
	/// </summary>
	internal void WriteAll()
	{
		WriteFillForeground();
		WriteFillBackground();
		WriteFillPattern();
		WriteShadowForeground();
		WriteShadowBackground();
		WriteShadowPattern();
		WriteFillForegroundTrans();
		WriteFillBackgroundTrans();
		WriteShadowForegroundTrans();
		WriteShadowBackgroundTrans();
		WriteShadowType();
		WriteShadowOffsetX();
		WriteShadowOffsetY();
		WriteShadowObliqueAngle();
		WriteShadowScaleFactor();
		WriteShadowShow();
		WriteShadowBlur();
	}

	internal void WriteFillForeground()
	{
		writer.WriteColorValueElement(StringTable.GetString2(-231455626), fill.FillForegnd);
	}

	internal void WriteFillBackground()
	{
		writer.WriteColorValueElement(StringTable.GetString2(-231455680), fill.FillBkgnd);
	}

	internal void WriteFillPattern()
	{
		writer.WriteIntValueElement(StringTable.GetString2(-231455664), fill.FillPattern);
	}

	internal void WriteShadowForeground()
	{
		writer.WriteColorValueElement(StringTable.GetString2(-231455710), fill.ShdwForegnd);
	}

	internal void WriteShadowBackground()
	{
		writer.WriteColorValueElement(StringTable.GetString2(-231455732), fill.ShdwBkgnd);
	}

	internal void WriteShadowPattern()
	{
		writer.WriteIntValueElement(StringTable.GetString2(-231455716), fill.ShdwPattern);
	}

	internal void WriteFillForegroundTrans()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455506), fill.FillForegndTrans);
	}

	internal void WriteFillBackgroundTrans()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455499), fill.FillBkgndTrans);
	}

	internal void WriteShadowForegroundTrans()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455550), fill.ShdwForegndTrans);
	}

	internal void WriteShadowBackgroundTrans()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455575), fill.ShdwBkgndTrans);
	}

	internal void WriteShadowType()
	{
		// Type and show are formula-backed values: the Ufe part and the Value cast to int are
		// passed together to WriteFormulaElement.
		writer.WriteFormulaElement(StringTable.GetString2(-231455562), fill.ShapeShdwType.Ufe, (int)fill.ShapeShdwType.Value);
	}

	internal void WriteShadowOffsetX()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455614), fill.ShapeShdwOffsetX);
	}

	internal void WriteShadowOffsetY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455895), fill.ShapeShdwOffsetY);
	}

	internal void WriteShadowObliqueAngle()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455888), fill.ShapeShdwObliqueAngle);
	}

	internal void WriteShadowScaleFactor()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231455916), fill.ShapeShdwScaleFactor);
	}

	internal void WriteShadowShow()
	{
		writer.WriteFormulaElement(StringTable.GetString2(-231445281), fill.ShapeShdwShow.Ufe, (int)fill.ShapeShdwShow.Value);
	}

	internal void WriteShadowBlur()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231445333), fill.ShapeShdwBlur);
	}
}
