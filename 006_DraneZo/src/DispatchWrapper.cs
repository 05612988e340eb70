/// <summary>
/// Exposes a text builder to a dispatch layer that resolves fields and methods by integer id. The
/// ids cover the Document field plus two ids that read back as property accessors and, when
/// invoked, run Reset or ExportData. Construction creates the Document and a TextBuilderTarget for
/// Target. ExportData writes the builder's accumulated text into a buffered stream and returns that
/// stream's buffer.
/// </summary>
internal sealed class DispatchWrapper : DispatchObject
{
    public TextBuilderWrapper Document;

    public DispatchWrapper() : base(BaseArgs.None)
    {
        InitializeFields(this);
    }

    protected static void InitializeFields(DispatchWrapper wrapper)
    {
        DispatchObject.ResetFlags(wrapper);
        // Target is built from the Document created on this line, so this assignment has to come
        // first.
        wrapper.Document = new TextBuilderWrapper();
        wrapper.Target = new TextBuilderTarget(wrapper.Document);
    }

    public ByteBuffer5 ExportData()
    {
        BufferedMemoryStream stream = new BufferedMemoryStream();
        // Each call writes the whole text accumulated so far into a new stream; the builder itself
        // is not cleared.
        stream.WriteText(Document.Builder.ToString(), null);
        return stream.GetBuffer();
    }

    public void Reset()
    {
    }

    public override object SetField(string name, int id, object value, bool deepClone)
    {
        if (id == 4948934)
        {
            Document = (TextBuilderWrapper)value;
            return value;
        }

        return base.SetField(name, id, value, deepClone);
    }

    public override object GetField(string name, int id, bool setValue, bool setDefaultValue, bool convert)
    {
        switch (id)
        {
            case 4948934:
                return Document;
            case 1214453688:
                // Reading either method id yields an accessor bound to this object and that id,
                // not a call; InvokeMethod performs the actual call.
                return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
            case 1238895540:
                return new PropertyAccessor(this, StringTable5.Lookup(-843720949), 1238895540);
            default:
                return base.GetField(name, id, setValue, setDefaultValue, convert);
        }
    }

    public override object InvokeMethod(string name, int id, object[] arguments)
    {
        switch (id)
        {
            case 1214453688:
                Reset();
                return null;
            case 1238895540:
                return ExportData();
            default:
                return base.InvokeMethod(name, id, arguments);
        }
    }

    public override void ListProperties(ElementList3<string> properties)
    {
        properties.Add(StringTable5.Lookup(-844456588));
        base.ListProperties(properties);
    }
}
