/// <summary>
/// Writes a text description of the emitter's callbacks into text accumulators. AddBookmark starts
/// a record by resetting Buffer, ItemIndex and Context. SetProperty adds numbered entries to
/// Context, while the node, filter, element, listener and attribute callbacks append fragments to
/// Buffer. RemoveBookmark then writes the Context text and the escaped Buffer into Output, so each
/// record holds only what arrived since the last AddBookmark. The annotation, transform and tag
/// callbacks write nothing, and GetFlags resolves known member hashes to bindings on this writer.
/// </summary>
internal sealed class MarkupWriter : TextEmitter {
    /// <summary>
    /// Passes a default handle to the base, then attaches the given accumulator through the shared
    /// initializer.
    /// </summary>
    public MarkupWriter(TextAccumulator accumulator) : base(default(Handle3)) {
        InitializeWriter(this, accumulator);
    }
    protected static void InitializeWriter(MarkupWriter writer, TextAccumulator accumulator) {
        TextEmitter.Initialize(writer, accumulator);
    }
    /// <summary>
    /// Builds the modifier text from four node flags in a fixed order: upper spacer, lower spacer,
    /// lower anchor, upper anchor. A null node yields an empty string without the SlotA suffix.
    /// </summary>
    public static string FormatModifiers(ChartNode node) {
        if (node == null) {
            return string.Empty;
        }
        string result = string.Empty;
        if (node.HasUpperSpacer()) {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394097));
        }
        if (node.HasLowerSpacer()) {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394242));
        }
        if (node.HasLowerAnchor()) {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394286));
        }
        if (node.HasUpperAnchor()) {
            result = StringOps.Concat(result, StringDecoder2.GetString(1579394296));
        }
        // This runs only when a flag added text, so the Length - 1 bound passed to the slice is
        // never negative.
        if (result != string.Empty) {
            result = StringFunctions.SliceOptional(result, 0, new OptionalValue<int>(result.Length - 1, true));
        }
        // Example: a non-null node with no flags set still gets this suffix, so the result is just
        // the fixed prefix followed by the SlotA text.
        result = StringOps.Concat(result, StringOps.Concat(StringDecoder2.GetString(1579394183), StringOps.ToText(node.SlotA)));
        return result;
    }
    public override void AddAnnotation(ColorMatchOption option) {
    }
    /// <summary>
    /// Starts a new record with a fresh Buffer and Context and with item numbering back at 0.
    /// </summary>
    public override void AddBookmark(ComponentState state) {
        Buffer = new TextAccumulator();
        ItemIndex = 0;
        Context = new TextContext();
    }
    /// <summary>
    /// Emits Context before Buffer, each escaped through DescribeValue, between fixed fragments in
    /// Output. Neither is reset here; the next AddBookmark does that.
    /// </summary>
    public override void RemoveBookmark(ComponentState state) {
        Output.Builder.Append(StringDecoder2.GetString(1579394836));
        TextAccumulator output = Output;
        string text = Context.GetText();
        output.Builder.Append(TextEscaper.DescribeValue(text));
        Output.Builder.Append(StringDecoder2.GetString(1579395034));
        Output.Builder.Append(TextEscaper.DescribeValue(Buffer));
        Output.Builder.Append(StringDecoder2.GetString(1579395069));
    }
    public override void AddTransform(Glyph2 glyph) {
    }
    public override void SetTag(object tag) {
    }
    /// <summary>
    /// Entry keys are a fixed prefix plus ItemIndex, so after AddBookmark the first three calls use
    /// indices 0, 1 and 2.
    /// </summary>
    public override void SetProperty(object value, DynamicArray<object> arguments) {
        Context.AppendEntry(StringOps.Concat(StringDecoder2.GetString(1579394618), StringOps.ToText(ItemIndex)), GetModifierDescriptions(value));
        ItemIndex++;
    }
    public override void RemoveListener(DynamicArray<object> items) {
        string text = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1581164295), SignatureRenderer.RenderItems(items, true, false, false, Strategy.Relaxed)), StringDecoder2.GetString(1579393236));
        Buffer.Builder.Append(TextEscaper.DescribeValue(text));
    }
    public override void SetAttribute(string name, object value) {
        Buffer.Builder.Append(StringDecoder2.GetString(1579394751));
        Buffer.Builder.Append(TextEscaper.DescribeValue(name));
        Buffer.Builder.Append(StringDecoder2.GetString(1581163928));
    }
    /// <summary>
    /// When modifier text is present it is wrapped between two fragments; otherwise only a '&gt;'
    /// is appended.
    /// </summary>
    public override void Insert(ChartNode node, object value) {
        string modifiers = FormatModifiers(node);
        string revision = string.Empty;
        node.GetRevision();
        Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringDecoder2.GetString(1579394738), revision)));
        if (modifiers != string.Empty) {
            Buffer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579393350), modifiers), StringDecoder2.GetString(1580708027))));
        } else {
            Buffer.Builder.Append('>');
        }
        // Content is written through InsertAt, nested between two fragments, only for a non-null
        // node that is neither a group head nor holding a single open node.
        if (node != null && !node.IsGroupHead && !node.HasSingleOpenNode()) {
            Buffer.Builder.Append(StringDecoder2.GetString(1579393367));
            InsertAt(node, value, false);
            Buffer.Builder.Append(StringDecoder2.GetString(1579393384));
        }
    }
    public override void CloseNode() {
        Buffer.Builder.Append(StringDecoder2.GetString(1579393379));
    }
    public override void AddFilter(Command command) {
        Buffer.Builder.Append(StringDecoder2.GetString(1579393395));
    }
    public override void RemoveFilter(Command command) {
        Buffer.Builder.Append(StringDecoder2.GetString(1579393322));
    }
    public override void AddElement(RouteGroup group) {
        Buffer.Builder.Append(StringDecoder2.GetString(1579393333));
    }
    public override void RemoveElement(RouteGroup group) {
        Buffer.Builder.Append(StringDecoder2.GetString(1579393483));
    }
    /// <summary>
    /// Each known hash returns a binding that carries the same hash, without comparing the name or
    /// the other flags; unknown hashes go to the base lookup.
    /// </summary>
    public override object GetFlags(string name, int hash, bool ignoreCase, bool isStatic, bool isMethod) {
        switch (hash) {
        case 275176815:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394512), 275176815);
        case 424326544:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394356), 424326544);
        case 443999276:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440855), 443999276);
        case 494762328:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440742), 494762328);
        case 533615005:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394457), 533615005);
        case 643957535:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440754), 643957535);
        case 793602689:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394347), 793602689);
        case 864405661:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440672), 864405661);
        case 913112196:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579441078), 913112196);
        case 1037845334:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440664), 1037845334);
        case 1389462038:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394447), 1389462038);
        case 1726056979:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440842), 1726056979);
        case 1954212302:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394334), 1954212302);
        case 2090445131:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579440735), 2090445131);
        default:
            return base.GetFlags(name, hash, ignoreCase, isStatic, isMethod);
        }
    }
}
