/// <summary>
/// Host that collects text: a TextRenderer built over the TextBuilderWrapper in Context is set as
/// Target. BuildResult writes the builder's accumulated text into a buffered memory stream and
/// returns its buffer. The overrides route reflective access by numeric id. One id reads or
/// replaces Context, and two others run Reset and BuildResult when invoked, or return
/// PropertyAccessor objects bound to this host when read as fields.
/// </summary>
class ScriptHost4 : aasf
{
    public TextBuilderWrapper Context;

    public ScriptHost4() : base(default(BaseArgs))
    {
        InitializeState(this);
    }

    protected static void InitializeState(ScriptHost4 host)
    {
        // Flags are reset first, then Context is created before the renderer that is built over
        // it.
        aasf.ResetFlags(host);
        host.Context = new TextBuilderWrapper();
        host.Target = new TextRenderer(host.Context);
    }

    public virtual ByteBuffer5 BuildResult()
    {
        BufferedMemoryStream output = new BufferedMemoryStream();
        output.__n34be0b822a55b9ce1cc827d9(Context.Builder.ToString(), null);
        return output.GetBuffer();
    }

    public virtual void Reset()
    {
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool notify)
    {
        // The value is cast on assignment, so an object of another type throws
        // InvalidCastException.
        if (id == 1159107947)
        {
            Context = (TextBuilderWrapper)value;
            return value;
        }

        return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, notify);
    }

    public override object GetField(string name, int id, bool allowPrivate, bool ignoreCase, bool throwOnError)
    {
        switch (id)
        {
            case 1159107947:
                return Context;
            case 1214453688:
                return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
            case 1238895540:
                return new PropertyAccessor(this, StringTable5.Lookup(-843720949), 1238895540);
        }

        return base.GetField(name, id, allowPrivate, ignoreCase, throwOnError);
    }

    public override object InvokeMethod(string name, int id, object[] arguments)
    {
        switch (id)
        {
            case 1214453688:
                Reset();
                return null;
            case 1238895540:
                return BuildResult();
        }

        return base.InvokeMethod(name, id, arguments);
    }

    public override void ListProperties(ElementList3<string> names)
    {
        // Adds one extra name ahead of the base class's names.
        names.Add(StringTable5.Lookup(-844750550));
        base.ListProperties(names);
    }
}
