/*
 * Builds a small XML settings document: a root element with six fixed attributes, then optional
 * groups for page size, orientation and a bounding-box option. The private helpers open elements
 * without closing them, so each caller must issue the matching EndElement calls in reverse order
 * before EndDocument.
 */
using System.Drawing;

internal static class ReportFormatter
{
    public static void Format(XmlDocumentWriter2 writer, SizeF size, bool showBoundingBox)
    {
        WriteHeader(writer);
        WriteSize(writer, size);
        WriteOption(writer, showBoundingBox);
        writer.EndDocument();
    }

    /// <summary>
    /// Writes only the root and its attributes, with no size or option groups.
    /// </summary>
    public static void FormatDefault(XmlDocumentWriter2 writer)
    {
        WriteHeader(writer);
        writer.EndDocument();
    }

    private static void WriteHeader(XmlDocumentWriter2 writer)
    {
        writer.WriteDocumentStart(StringDecoder2.GetString(1580242023));
        writer.WriteAttribute(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580726572));
        writer.WriteAttribute(StringDecoder2.GetString(1580241933), StringDecoder2.GetString(1580241949));
        writer.WriteAttribute(StringDecoder2.GetString(1580465500), StringDecoder2.GetString(1580714760));
        writer.WriteAttribute(StringDecoder2.GetString(1580242156), StringDecoder2.GetString(1580242172));
        writer.WriteAttribute(StringDecoder2.GetString(1580242069), StringDecoder2.GetString(1580242086));
        writer.WriteAttribute(StringDecoder2.GetString(1580242715), StringDecoder2.GetString(1580242731));
    }

    private static void WriteSize(XmlDocumentWriter2 writer, SizeF size)
    {
        // flag is true only when width is strictly greater than height, and num1 then always takes
        // the shorter side while num2 takes the longer. For 842 by 595, flag is true, num1 comes
        // from 595 and num2 from 842. A square leaves flag false, so num1 uses the width.
        bool flag = (double) size.Width > (double) size.Height;
        int num1 = flag ? UnitConverter6.PointsToRoundedMicrometers(size.Height) : UnitConverter6.PointsToRoundedMicrometers(size.Width);
        int num2 = flag ? UnitConverter6.PointsToRoundedMicrometers(size.Width) : UnitConverter6.PointsToRoundedMicrometers(size.Height);
        string str;
        StartGroup(writer, StringDecoder2.GetString(1580242939));
        StartItem(writer, PaperSizes.FindPaperName(size));
        StartEntry(writer, StringDecoder2.GetString(1580242819));
        WriteValue(writer, StringDecoder2.GetString(1580242858), num1.ToString());
        writer.EndElement();
        StartEntry(writer, StringDecoder2.GetString(1580242868));
        WriteValue(writer, StringDecoder2.GetString(1580242858), num2.ToString());
        writer.EndElement();
        // Closes the paper-name item, then the size group, which leaves the writer back at root
        // level.
        writer.EndElement();
        writer.EndElement();
        StartGroup(writer, StringDecoder2.GetString(1580242526));
        // The second group holds one item whose name depends on the same flag: one string when
        // width exceeds height, the other when height is at least width.
        if (flag)
            str = StringDecoder2.GetString(1580242445);
        else
            str = StringDecoder2.GetString(1580242528);
        StartItem(writer, str);
        writer.EndElement();
        writer.EndElement();
    }

    private static void WriteOption(XmlDocumentWriter2 writer, bool showBoundingBox)
    {
        // The group's name, not its item, encodes showBoundingBox, and the item name is the same
        // either way.
        StartGroup(writer, showBoundingBox ? StringDecoder2.GetString(1580242471) : StringDecoder2.GetString(1580242457));
        StartItem(writer, StringDecoder2.GetString(1580242636));
        writer.EndElement();
        writer.EndElement();
    }

    private static void StartGroup(XmlDocumentWriter2 writer, string anchorPosition)
    {
        writer.StartElement(StringDecoder2.GetString(1580242651));
        writer.WriteAttribute(StringDecoder2.GetString(1580696750), anchorPosition);
    }

    private static void StartItem(XmlDocumentWriter2 writer, string clipping)
    {
        writer.StartElement(StringDecoder2.GetString(1580242661));
        writer.WriteAttribute(StringDecoder2.GetString(1580696750), clipping);
    }

    private static void StartEntry(XmlDocumentWriter2 writer, string clippingBox)
    {
        writer.StartElement(StringDecoder2.GetString(1580242676));
        writer.WriteAttribute(StringDecoder2.GetString(1580696750), clippingBox);
    }

    /// <summary>
    /// Unlike the other helpers, this one closes its own element after writing the type attribute
    /// and the text.
    /// </summary>
    private static void WriteValue(XmlDocumentWriter2 writer, string type, string text)
    {
        writer.StartElement(StringDecoder2.GetString(1580242591));
        writer.WriteAttribute(StringDecoder2.GetString(1580465556), type);
        writer.WriteText(text);
        writer.EndElement();
    }
}
