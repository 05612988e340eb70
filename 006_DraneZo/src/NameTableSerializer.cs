/// <summary>
/// Writes a formatter object as a named section of the PDF writer. The section holds a fixed name
/// entry and then a 257-element list: the first item is 0, followed by one name for each code from
/// 0 to 255. A fixed fallback name is used wherever the formatter returns null. One lazily created
/// instance is shared.
/// </summary>
internal sealed class NameTableSerializer : CallbackRegistry.IRegistrationCallback
{
    private static NameTableSerializer instance;

    public static NameTableSerializer GetInstance()
    {
        if (instance == null)
        {
            instance = new NameTableSerializer();
        }
        return instance;
    }

    public void Apply(object value, NamedRange range, PdfDocumentWriter writer)
    {
        IStringFormatter2 formatter = (IStringFormatter2)value;
        SectionWriter5 section = writer.BeginSection(range.GetName());
        section.Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580571784)));
        object[] names = new object[257];
        names[0] = 0;
        for (int code = 0; code < 256; code++)
        {
            string name = formatter.NameForCode(code);
            names[code + 1] = name != null ? writer.CreateName(name) : writer.CreateName(StringDecoder2.GetString(1580668227));
        }
        section.WriteList(StringDecoder2.GetString(1580212074), names);
        writer.Close3(section);
    }
}
