/*
 * Writes a small XML document through XmlDocumentWriter. WriteBasic emits only the root element
 * with six fixed attribute pairs. WriteSizedElement also emits a paper group, which holds the
 * size's name, a short and a long side converted from the size, and an orientation group. It then
 * adds a group chosen by the flag. The Begin helpers open elements that the caller must close with
 * EndElement in reverse order.
 */
using System.Drawing;

internal sealed class ImageXmlWriter
{
	private ImageXmlWriter()
	{
	}

	public static void WriteSizedElement(XmlDocumentWriter writer, SizeF size, bool flag)
	{
		WriteHeader(writer);
		WritePaper(writer, size);
		WriteFlag(writer, flag);
		// The root element opened by WriteHeader is never ended explicitly; CloseDocument finishes
		// the document after the last group.
		writer.CloseDocument();
	}

	public static void WriteBasic(XmlDocumentWriter writer)
	{
		WriteHeader(writer);
		writer.CloseDocument();
	}

	private static void WriteHeader(XmlDocumentWriter writer)
	{
		writer.StartElement(StringTable.GetString2(-231371909));
		writer.WriteNamedAttribute(StringTable.GetString2(-231437310), StringTable.GetString2(-231419467));
		writer.WriteNamedAttribute(StringTable.GetString2(-231371967), StringTable.GetString2(-231371951));
		writer.WriteNamedAttribute(StringTable.GetString2(-231415414), StringTable.GetString2(-231415398));
		writer.WriteNamedAttribute(StringTable.GetString2(-231371806), StringTable.GetString2(-231371790));
		writer.WriteNamedAttribute(StringTable.GetString2(-231371863), StringTable.GetString2(-231371852));
		writer.WriteNamedAttribute(StringTable.GetString2(-231372241), StringTable.GetString2(-231372225));
	}

	private static void WritePaper(XmlDocumentWriter writer, SizeF size)
	{
		// A square size counts as portrait. For a size of 300 by 200, landscape is true, the short
		// side comes from the height 200 and the long side from the width 300.
		bool landscape = size.Width > size.Height;
		int shortSide = landscape
			? UnitConverter2.HundredthsMmToPointsRounded(size.Height)
			: UnitConverter2.HundredthsMmToPointsRounded(size.Width);
		int longSide = landscape
			? UnitConverter2.HundredthsMmToPointsRounded(size.Width)
			: UnitConverter2.HundredthsMmToPointsRounded(size.Height);

		BeginGroup(writer, StringTable.GetString2(-231372081));
		BeginItem(writer, PaperSizes.FindNameBySize(size));
		BeginEntry(writer, StringTable.GetString2(-231372073));
		WriteProperty(writer, StringTable.GetString2(-231372104), shortSide.ToString());
		// Closes the first entry; WriteProperty already closed its own element.
		writer.EndElement();
		BeginEntry(writer, StringTable.GetString2(-231372150));
		WriteProperty(writer, StringTable.GetString2(-231372104), longSide.ToString());
		writer.EndElement();
		// These two calls close the item and then the paper group, in that order.
		writer.EndElement();
		writer.EndElement();

		BeginGroup(writer, StringTable.GetString2(-231372436));
		// The orientation group holds one empty item whose name depends on landscape.
		BeginItem(writer, landscape ? StringTable.GetString2(-231372479) : StringTable.GetString2(-231372426));
		writer.EndElement();
		writer.EndElement();
	}

	private static void WriteFlag(XmlDocumentWriter writer, bool flag)
	{
		// The flag chooses between two group names; the inner item name is the same either way.
		BeginGroup(writer, flag ? StringTable.GetString2(-231372485) : StringTable.GetString2(-231372499));
		BeginItem(writer, StringTable.GetString2(-231372542));
		writer.EndElement();
		writer.EndElement();
	}

	/// <summary>
	/// BeginGroup, BeginItem and BeginEntry differ only in the leading string. Each writes a name
	/// attribute and leaves the element open.
	/// </summary>
	private static void BeginGroup(XmlDocumentWriter writer, string name)
	{
		writer.WriteString(StringTable.GetString2(-231372305));
		writer.WriteNamedAttribute(StringTable.GetString2(-231423706), name);
	}

	private static void BeginItem(XmlDocumentWriter writer, string name)
	{
		writer.WriteString(StringTable.GetString2(-231372295));
		writer.WriteNamedAttribute(StringTable.GetString2(-231423706), name);
	}

	private static void BeginEntry(XmlDocumentWriter writer, string name)
	{
		writer.WriteString(StringTable.GetString2(-231372342));
		writer.WriteNamedAttribute(StringTable.GetString2(-231423706), name);
	}

	/// <summary>
	/// Unlike the Begin helpers, this writes its text content and ends its own element.
	/// </summary>
	private static void WriteProperty(XmlDocumentWriter writer, string name, string value)
	{
		writer.WriteString(StringTable.GetString2(-231372354));
		writer.WriteNamedAttribute(StringTable.GetString2(-231351637), name);
		writer.WriteSafeText(value);
		writer.EndElement();
	}
}
