/// <summary>
/// Writes one metadata XML document: a root with five fixed attribute pairs, then child elements in
/// a fixed order, then the document end. Seven of the strings go through WriteElementIfNotEmpty.
/// value7 and date1 are always written, and date2 and date3 only when set.
/// </summary>
internal static class MetadataWriter4
{
   public static void WriteMetadata(XmlDocumentWriter2 writer, string value1, string value2, string value3, string value4, string value5, string value6, string value7, System.DateTime date1, System.DateTime date2, System.DateTime date3, string value8)
   {
      writer.WriteDocumentStart(StringDecoder2.GetString(1580462786));
      writer.WriteAttribute(StringDecoder2.GetString(1580462826), StringDecoder2.GetString(1580713986));
      writer.WriteAttribute(StringDecoder2.GetString(1580462843), StringDecoder2.GetString(1580714233));
      writer.WriteAttribute(StringDecoder2.GetString(1580462728), StringDecoder2.GetString(1580714838));
      writer.WriteAttribute(StringDecoder2.GetString(1580462740), StringDecoder2.GetString(1580462755));
      writer.WriteAttribute(StringDecoder2.GetString(1580465500), StringDecoder2.GetString(1580714760));
      writer.WriteElementIfNotEmpty(StringDecoder2.GetString(1580465516), value1);
      writer.WriteElementIfNotEmpty(StringDecoder2.GetString(1580465533), value2);
      writer.WriteElementIfNotEmpty(StringDecoder2.GetString(1580465420), value3);
      writer.WriteElementIfNotEmpty(StringDecoder2.GetString(1580465439), value4);
      writer.WriteElementIfNotEmpty(StringDecoder2.GetString(1580465449), value5);
      writer.WriteElementIfNotEmpty(StringDecoder2.GetString(1580465460), value6);
      writer.WriteElement(StringDecoder2.GetString(1580465628), value7);
      writer.WriteDateElement(StringDecoder2.GetString(1580465646), date1);
      WriteOptionalDate(writer, StringDecoder2.GetString(1580714816), date2);
      WriteOptionalDate(writer, StringDecoder2.GetString(1580714984), date3);
      writer.WriteElementIfNotEmpty(StringDecoder2.GetString(1580465653), value8);
      writer.EndDocument();
   }
   /// <summary>
   /// Year &gt; 1 skips default(DateTime), whose Year is 1, so an unset date writes nothing. Any
   /// other date gets an element named by a fixed prefix plus name, one fixed attribute, and text
   /// formatted by ValueConverter6.FormatInvariantDateOne.
   /// </summary>
   private static void WriteOptionalDate(XmlDocumentWriter2 writer, string name, System.DateTime date)
   {
      if (date.Year > 1)
      {
         writer.StartElement(StringDecoder2.GetString(1580465543) + name);
         writer.WriteAttribute(StringDecoder2.GetString(1580465556), StringDecoder2.GetString(1580714808));
         writer.WriteText(ValueConverter6.FormatInvariantDateOne(date));
         writer.EndElement();
      }
   }
}
