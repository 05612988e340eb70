/// <summary>
/// Writes one record element through IContentWriter. It opens a looked-up element and adds five
/// fixed looked-up attribute pairs. It then writes value1 to value6 as string elements in order,
/// textValue as a text element, the required date, two optional dates and value7, then closes the
/// element. WriteOptionalDate writes its element only when the date's year is above 1, so
/// default(DateTime) and any other year-1 date are left out. Its element name is a looked-up prefix
/// joined to the given name, with one fixed attribute and the date formatted by
/// Conversions.FormatDate.
/// </summary>
internal static class RecordWriter {
    public static void WriteRecord(IContentWriter writer, string value1, string value2, string value3, string value4, string value5, string value6, string textValue, System.DateTime date, System.DateTime firstOptionalDate, System.DateTime secondOptionalDate, string value7) {
        writer.WriteStart(StringTable5.Lookup(-844999050));
        writer.WriteAttribute(StringTable5.Lookup(-844999154), StringTable5.Lookup(-844732047));
        writer.WriteAttribute(StringTable5.Lookup(-844999137), StringTable5.Lookup(-844731940));
        writer.WriteAttribute(StringTable5.Lookup(-844999136), StringTable5.Lookup(-844731835));
        writer.WriteAttribute(StringTable5.Lookup(-844999108), StringTable5.Lookup(-844998953));
        writer.WriteAttribute(StringTable5.Lookup(-844998924), StringTable5.Lookup(-844731797));
        writer.WriteElementString(StringTable5.Lookup(-844999036), value1);
        writer.WriteElementString(StringTable5.Lookup(-844999019), value2);
        writer.WriteElementString(StringTable5.Lookup(-844999004), value3);
        writer.WriteElementString(StringTable5.Lookup(-844998989), value4);
        writer.WriteElementString(StringTable5.Lookup(-844998847), value5);
        writer.WriteElementString(StringTable5.Lookup(-844998820), value6);
        writer.WriteTextElement(StringTable5.Lookup(-844998796), textValue);
        writer.WriteElementString(StringTable5.Lookup(-844998910), date);
        WriteOptionalDate(writer, StringTable5.Lookup(-844731981), firstOptionalDate);
        WriteOptionalDate(writer, StringTable5.Lookup(-844731701), secondOptionalDate);
        writer.WriteElementString(StringTable5.Lookup(-844998883), value7);
        writer.WriteEnd();
    }
    private static void WriteOptionalDate(IContentWriter writer, string name, System.DateTime date) {
        if (date.Year > 1) {
            writer.WriteStartElement(StringTable5.Lookup(-844998869) + name);
            writer.WriteAttribute(StringTable5.Lookup(-844998852), StringTable5.Lookup(-844731877));
            writer.WriteString(Conversions.FormatDate(date));
            writer.WriteEndElement();
        }
    }
}
