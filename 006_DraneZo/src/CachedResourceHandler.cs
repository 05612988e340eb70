/// <summary>
/// Builds the command payload for a page-title element and stores it in Payload. The first time a
/// title is seen, it registers a new named builder for it in the plan and clears isEmitted. Later,
/// it looks up the registered text, writes a command for it at the current height and sets
/// isEmitted. Both paths apply WriteAttributes before the builder is returned.
/// </summary>
internal sealed class CachedResourceHandler : GlyphRun
{
    public CachedResourceHandler(TemplateElement2 element) : base(element)
    {
        source = element;
    }

    public override CounterNode Build(RenderOptions6 options)
    {
        Payload = BuildCommands(Current);
        return Payload;
    }

    private CounterNode BuildCommands(ILayoutNode2 node)
    {
        CommandBuilder builder = null;
        int height = GetHeight3();
        if (!GetPlan().Contains(source.GetPageTitle()))
        {
            builder = new NamedNode4(source.GetPageTitle(), metrics, NamedNode4.DefaultStyle);
            GetPlan().Register(source.GetPageTitle(), (ISymbolProvider)(object)builder);
            int width = MeasureWidth(StringDecoder2.GetString(1581206750));
            builder.SetOrder(height);
            builder.SetWidth(width);
            isEmitted = false;
        }
        else
        {
            string text = GetPlan().Lookup(source.GetPageTitle()).GetText();
            builder = new CommandBuilder();
            int width = MeasureWidth(text);
            builder.SetOrder(height);
            builder.AddCommand(text, 0, height);
            builder.SetWidth(width);
            isEmitted = true;
        }
        WriteAttributes(builder);
        return builder;
    }
}
