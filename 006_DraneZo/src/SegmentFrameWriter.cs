/// <summary>
/// Lays out one run of text from a block area. Prepare resolves a font instance from the block's
/// resources and has to run first, because ResolveDescriptor, BuildNode and MeasureText all read
/// that font. BuildNode creates a fresh command builder sized from the sum of per-character widths.
/// LoadPayload instead rebuilds a builder from the existing payload, copies its dimensions and
/// properties, then re-measures the current text through AdaptLink.
/// </summary>
internal sealed class SegmentFrameWriter : LayoutBase3
{
    private readonly BlockArea _block;
    private GlyphMetrics _font;

    public SegmentFrameWriter(BlockArea block) : base(block)
    {
        _block = block;
    }

    public override void Prepare()
    {
        FontRegistry3 registry = _block.GetDocument().GetFontRegistry();
        SymbolInfo[] symbols = _block.GetResources().ResolveSymbols(registry);
        // Only the first resolved symbol is used, so an empty symbol array throws
        // IndexOutOfRangeException.
        _font = registry.GetInstance(symbols[0],
            ((ITimingValues)_block.GetResources().Timing).GetSlot(this), symbols[0].Length());
        SetObserver(_block.GetGeometry());
    }

    protected override Breakpoint ResolveDescriptor(RenderOptions6 ins)
    {
        DualSurfaceState state = _block.GetLineHeight();
        return new Breakpoint(_font,
            ((ITimingValues)state.GetMidBound(this).GetTiming()).GetSlot(this), _block.GetBlockStyle(),
            _block.GetBlockContainerFlag(),
            _block.GetFloatStyle(), _block.GetDominantBaseline(),
            ins.GetBreakpoint());
    }

    public override CounterNode BuildNode(RenderOptions6 ins)
    {
        var ift = new CommandBuilder();
        string text = GetRenderer().GetText();
        int width = MeasureText(text);

        ift.AddCommand(text, 0);
        ift.SetWidth(width);
        // Height is ascent minus leading, e.g. ascent 12 and leading 2 give 10, while spacing
        // takes the full ascent of 12.
        ift.SetHeight(_font.GetAscent() - _font.GetLeading());
        ift.SetSpacing(_font.GetAscent());
        CacheWriter.ApplyFont(ift, _font);
        ift.SetProperty(TypeRegistry5.BorderColor, _block.GetTableBorderColor());
        CacheWriter.ApplyResult(ift, _block.GetResult());
        CacheWriter.ApplyBox(ift, _block.GetBoxArea());
        return ift;
    }

    protected override CounterNode LoadPayload()
    {
        var text = (CommandBuilder)(object)Payload;
        var ift = new CommandBuilder();

        CacheWriter.CopyFrom(ift, _block.GetStyleSource());
        ift.SetWidth(text.GetWidth());
        ift.SetHeight(text.GetHeight());
        ift.SetLevel(text.GetLevel());
        ift.SetSpacing(text.GetSpacing());
        ift.SetProperty(TypeRegistry5.BorderColor, _block.GetTableBorderColor());
        // These are copied after BorderColor is set, so a BorderColor entry in the payload
        // overrides the block's value.
        foreach (var kvt in text.GetProperties2())
        {
            ift.GetProperties2()[kvt.Key] = kvt.Value;
        }

        AdaptLink(ift);
        return ift;
    }

    private void AdaptLink(CommandBuilder ift)
    {
        ift.ClearCommands();
        ift.AddCommand(GetRenderer().GetText(), 0);
        // Passes the measured width minus the copied width, e.g. 50 - 42 = 8, which is negative
        // when the text got shorter.
        ift.AddPoints(MeasureText(ift.BuildText()) - ift.GetWidth());
        // All three components of the size take the builder's width as it stands after the
        // adjustment.
        Layout.Size = IntVector3.CreateUniform(ift.GetWidth());
    }

    private int MeasureText(string text)
    {
        int width = 0;
        int i = 0;
        // Empty text gives a width of 0.
        while (i < text.Length)
        {
            width += _font.MeasureChar(text[i]);
            ++i;
        }

        return width;
    }
}
