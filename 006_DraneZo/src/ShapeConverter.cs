/// <summary>
/// Serializes LabelShape2 elements: CanHandle accepts only nodes of that type, WriteHeader stores
/// the label's text as a property, and WriteFooter stores its size and then its font as sections,
/// each under a decoded key. ReadExtras reads those three keys back and sets only the values that
/// are present, leaving the rest unchanged. CreateModel supplies a new LabelShape2 to read into.
/// </summary>
internal sealed class ShapeConverter : ControlSerializer
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override string Name()
    {
        return StringDecoder2.GetString(1580887081);
    }

    public override bool CanHandle(Node5 node)
    {
        object obj = node;
        bool result = obj is LabelShape2;
        return result;
    }

    protected override void WriteHeader(Element2 element, StreamHandler handler)
    {
        HeaderCollection session = handler.GetSession();
        string key = StringDecoder2.GetString(1580717067);
        session.WriteProperty(key, ((LabelShape2)element).GetText());
    }

    protected override void WriteFooter(Element2 element, StreamHandler handler)
    {
        LabelShape2 shape = (LabelShape2)element;
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580722842), shape.GetSize());
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580887100), shape.GetFont());
    }

    protected override void ReadExtras(Element2 element, ScopedValueReader reader)
    {
        LabelShape2 shape = element as LabelShape2;
        if (reader.TryGetText(StringDecoder2.GetString(1580717067), out var text))
            shape.SetText(text);
        if (reader.TryGetScopedSize(StringDecoder2.GetString(1580722842), out var size))
            shape.SetSize(size);
        if (reader.TryGetFont(StringDecoder2.GetString(1580887100), out var font))
            shape.SetFont(font);
    }

    protected override Element2 CreateModel()
    {
        return new LabelShape2();
    }
}
