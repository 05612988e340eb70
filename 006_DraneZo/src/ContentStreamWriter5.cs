/*
 * Writes a small XML document through SafeXmlWriter. A document start with fixed attributes always
 * comes first and EndDocument always comes last. WriteAll adds a page-size section with the paper
 * name and both sides in hundredths of a millimetre, an orientation section and a flag section.
 * The nesting is section, then property, then group, then value.
 */
using System.Drawing;

internal static class ContentStreamWriter5
{
	public static void WriteAll(SafeXmlWriter writer, SizeF size, bool flag)
	{
		WriteDocumentStart(writer);
		WritePageSize(writer, size);
		WriteFlag(writer, flag);
		writer.EndDocument();
	}

	public static void WriteHeader(SafeXmlWriter writer)
	{
		WriteDocumentStart(writer);
		writer.EndDocument();
	}

	private static void WriteDocumentStart(SafeXmlWriter writer)
	{
		writer.StartDocument(StringDecoder2.GetString(1580242023));
		writer.WriteAttributeString(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580726572));
		writer.WriteAttributeString(StringDecoder2.GetString(1580241933), StringDecoder2.GetString(1580241949));
		writer.WriteAttributeString(StringDecoder2.GetString(1580465500), StringDecoder2.GetString(1580714760));
		writer.WriteAttributeString(StringDecoder2.GetString(1580242156), StringDecoder2.GetString(1580242172));
		writer.WriteAttributeString(StringDecoder2.GetString(1580242069), StringDecoder2.GetString(1580242086));
		writer.WriteAttributeString(StringDecoder2.GetString(1580242715), StringDecoder2.GetString(1580242731));
	}

	/// <summary>
	/// A square page counts as portrait, so its width becomes the short side. For 842 by 595 points
	/// the page is landscape, the short side comes from 595 and the long side from 842.
	/// </summary>
	private static void WritePageSize(SafeXmlWriter writer, SizeF size)
	{
		bool landscape = size.Width > size.Height;
		int shortSide = landscape ? UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Height) : UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Width);
		int longSide = landscape ? UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Width) : UnitConversion.PointsToRoundedHundredthsOfMillimeter(size.Height);
		StartSection(writer, StringDecoder2.GetString(1580242939));
		StartProperty(writer, PaperSizes3.FindPaperName(size));
		StartGroup(writer, StringDecoder2.GetString(1580242819));
		WriteValue(writer, StringDecoder2.GetString(1580242858), shortSide.ToString());
		writer.EndElement();
		StartGroup(writer, StringDecoder2.GetString(1580242868));
		WriteValue(writer, StringDecoder2.GetString(1580242858), longSide.ToString());
		writer.EndElement();
		// These two close the property and the section.
		writer.EndElement();
		writer.EndElement();
		StartSection(writer, StringDecoder2.GetString(1580242526));
		StartProperty(writer, landscape ? StringDecoder2.GetString(1580242445) : StringDecoder2.GetString(1580242528));
		writer.EndElement();
		writer.EndElement();
	}

	/// <summary>
	/// The flag chooses the section name, while the property name stays fixed.
	/// </summary>
	private static void WriteFlag(SafeXmlWriter writer, bool flag)
	{
		StartSection(writer, flag ? StringDecoder2.GetString(1580242471) : StringDecoder2.GetString(1580242457));
		StartProperty(writer, StringDecoder2.GetString(1580242636));
		writer.EndElement();
		writer.EndElement();
	}

	/// <summary>
	/// This method, StartProperty and StartGroup leave their element open, so the caller must call
	/// EndElement for each.
	/// </summary>
	private static void StartSection(SafeXmlWriter writer, string name)
	{
		writer.StartElement(StringDecoder2.GetString(1580242651));
		writer.WriteAttributeString(StringDecoder2.GetString(1580696750), name);
	}

	private static void StartProperty(SafeXmlWriter writer, string name)
	{
		writer.StartElement(StringDecoder2.GetString(1580242661));
		writer.WriteAttributeString(StringDecoder2.GetString(1580696750), name);
	}

	private static void StartGroup(SafeXmlWriter writer, string name)
	{
		writer.StartElement(StringDecoder2.GetString(1580242676));
		writer.WriteAttributeString(StringDecoder2.GetString(1580696750), name);
	}

	/// <summary>
	/// Unlike the other helpers, this closes its own element and uses a different attribute name.
	/// </summary>
	private static void WriteValue(SafeXmlWriter writer, string name, string value)
	{
		writer.StartElement(StringDecoder2.GetString(1580242591));
		writer.WriteAttributeString(StringDecoder2.GetString(1580465556), name);
		writer.WriteString(value);
		writer.EndElement();
	}
}
