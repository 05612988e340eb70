/*
 * Writes SVG elements for graphics paths and brushes through an AttributeWriter.
 * WriteStrokeAttributes turns a path into path data and returns false without writing anything
 * when that data is empty or matches one of two rejected strings. Otherwise it opens an element
 * and writes the stroke settings when the path has them, an optional tree attribute, the path data
 * and an optional second path. It then returns true and leaves the element open for the caller to
 * close. The fill and clip helpers each wrap one brush in an element that they open and close
 * themselves.
 */
using System;
using System.Text;
using System.Drawing.Drawing2D;

internal static class SvgStrokeWriter
{
	internal static bool WriteStrokeAttributes(AttributeWriter writer, CacheBase2 cache, GraphicsPath2 path)
    {
		SvgPathWriter pathWriter = new SvgPathWriter();
		string text = pathWriter.GetPath(path);
		// The comparisons are made on the lower-cased text, so the rejected strings match in any
		// casing.
		if (!UtilityHelpers.HasLength(text) || text.ToLowerInvariant() == StringDecoder2.GetString(1580884610) || text.ToLowerInvariant() == StringDecoder2.GetString(1580884629))
		{
			return false;
		}
		writer.StartElement(StringDecoder2.GetString(1580238528));
		if (path.__n667b7d698a93aeaba841b06a() != null)
		{
			writer.WriteAttribute(StringDecoder2.GetString(1580237228), path.__n667b7d698a93aeaba841b06a().Width());
			writer.WriteAttributeString(StringDecoder2.GetString(1580237242), EnumNameMapper.GetLineJoinName(path.__n667b7d698a93aeaba841b06a().LineJoin()));
			// A miter limit only applies to miter joins, so it is written just for Miter and
			// MiterClipped.
			if (path.__n667b7d698a93aeaba841b06a().LineJoin() == LineJoin.Miter || path.__n667b7d698a93aeaba841b06a().LineJoin() == LineJoin.MiterClipped)
			{
				writer.WriteAttribute(StringDecoder2.GetString(1580236865), path.__n667b7d698a93aeaba841b06a().MiterLimit());
			}
			writer.WriteAttributeString(StringDecoder2.GetString(1580236910), EnumNameMapper.GetLineCapName(path.__n667b7d698a93aeaba841b06a().StartCap()));
			writer.WriteAttributeString(StringDecoder2.GetString(1580236913), EnumNameMapper.GetLineCapName(path.__n667b7d698a93aeaba841b06a().EndCap()));
			// Dash offset, cap and pattern are written only when the dash style is not Solid.
			if (path.__n667b7d698a93aeaba841b06a().DashStyle() != DashStyle.Solid)
			{
				writer.WriteAttribute(StringDecoder2.GetString(1580236830), path.__n667b7d698a93aeaba841b06a().DashOffset());
				writer.WriteAttributeString(StringDecoder2.GetString(1580236839), EnumNameMapper.GetDashCapName(path.__n667b7d698a93aeaba841b06a().DashCap()));
				writer.WriteAttributeString(StringDecoder2.GetString(1580236851), FormatDashPattern(path.__n667b7d698a93aeaba841b06a().DashPattern()));
			}
		}
		if (path.GetTree() != null)
		{
			writer.WriteAttribute(StringDecoder2.GetString(1580238741), path.GetTree());
		}
		writer.WriteAttributeString(StringDecoder2.GetString(1580474588), text);
		if (path.__n9706d7f453362f6b42adca51() != null)
		{
			// The second path is converted with the same SvgPathWriter as the main path.
			writer.WriteAttributeString(StringDecoder2.GetString(1580238755), pathWriter.GetPath(path.__n9706d7f453362f6b42adca51()));
		}
		return true;
    }

	/// <summary>
	/// Closes the element that the writer currently has open.
	/// </summary>
	internal static void CloseGroup(SafeXmlWriter writer)
	{
		SafeXmlWriter xmlWriter = writer;

		xmlWriter.EndElement();
	}

	/// <summary>
	/// Joins the formatted values with single spaces and adds none at the end; three values give
	/// three numbers separated by two spaces, and an empty array gives an empty string.
	/// </summary>
	private static string FormatDashPattern(float[] pattern)
    {
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < pattern.Length; i++)
		{
			stringBuilder.Append(ValueConverter5.FormatFloatClamped(pattern[i]));
			if (i < pattern.Length - 1)
			{
				stringBuilder.Append(' ');
			}
		}
		return stringBuilder.ToString();
    }

    internal static void WriteFillStyle(AttributeWriter writer, CacheBase2 cache, StrokeStyle5 style)
	{
		writer.StartElement(StringDecoder2.GetString(1580237017));
		// The brush is written between StartElement and EndElement, so it ends up nested inside
		// that element.
		BrushWriter2.WriteBrush(writer, cache, style.Brush());
        writer.EndElement();
	}

    internal static void WriteClipStyle(AttributeWriter writer, CacheBase2 cache, ScaledSource source)
	{
	    writer.StartElement(StringDecoder2.GetString(1580238549));
	    BrushWriter2.WriteBrush(writer, cache, source);
	    writer.EndElement();
	}
}
