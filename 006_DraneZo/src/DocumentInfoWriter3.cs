/*
 * Serialises document properties as one XML document: a root with five fixed attributes, then one
 * element per property in a fixed order, closed by EndDocument. Text properties go through
 * WriteOptionalElementString, the format through WriteElementString, and the modification and
 * access dates through WriteDateElement.
 */
using System;

internal static class DocumentInfoWriter3
{
    public static void WriteDocumentInfo(SafeXmlWriter writer, string title, string author, string subject, string keywords, string creator, string producer, string format, DateTime creationDate, DateTime modificationDate, DateTime accessDate, string comment)
    {
        writer.StartDocument(StringDecoder2.GetString(1580462786));
        writer.WriteAttributeString(StringDecoder2.GetString(1580462826), StringDecoder2.GetString(1580713986));
        writer.WriteAttributeString(StringDecoder2.GetString(1580462843), StringDecoder2.GetString(1580714233));
        writer.WriteAttributeString(StringDecoder2.GetString(1580462728), StringDecoder2.GetString(1580714838));
        writer.WriteAttributeString(StringDecoder2.GetString(1580462740), StringDecoder2.GetString(1580462755));
        writer.WriteAttributeString(StringDecoder2.GetString(1580465500), StringDecoder2.GetString(1580714760));
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465516), title);
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465533), author);
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465420), subject);
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465439), keywords);
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465449), creator);
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465460), producer);
        // The format is written with the plain element call, unlike the optional properties around
        // it.
        writer.WriteElementString(StringDecoder2.GetString(1580465628), format);
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465646), creationDate);
        WriteDateElement(writer, StringDecoder2.GetString(1580714816), modificationDate);
        WriteDateElement(writer, StringDecoder2.GetString(1580714984), accessDate);
        writer.WriteOptionalElementString(StringDecoder2.GetString(1580465653), comment);
        writer.EndDocument();
    }

    private static void WriteDateElement(SafeXmlWriter writer, string name, DateTime date)
    {
        // A default DateTime has year 1, so an unset modification or access date produces no
        // element at all.
        if (date.Year > 1)
        {
            // The element name is the given name with a fixed prefix, and the value is the date
            // formatted by ValueConverter5.FormatLongDate.
            writer.StartElement(StringDecoder2.GetString(1580465543) + name);
            writer.WriteAttributeString(StringDecoder2.GetString(1580465556), StringDecoder2.GetString(1580714808));
            writer.WriteString(ValueConverter5.FormatLongDate(date));
            writer.EndElement();
        }
    }
}
