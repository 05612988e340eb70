/// <summary>
/// Renders chart nodes as text into a TextAccumulator, using each node's modern-style signature
/// passed through NormalizeText. InsertAt writes one wrapped signature line to the output at once.
/// Insert collects wrapped signatures in CurrentText between AddElement, which clears it, and
/// RemoveElement, which flushes it. SetMember and GetFlags expose Output and CurrentText to dynamic
/// access by member id.
/// </summary>
internal sealed class TextNodeBuilder : ResolverBase
{
    public static string lineEnd;
    public static string closingMarker;
    public TextAccumulator Output;
    public string CurrentText;

    static TextNodeBuilder()
    {
        lineEnd = StringDecoder2.GetString(1580694430);
        closingMarker = StringDecoder2.GetString(1580709144);
    }

    public TextNodeBuilder(TextAccumulator output) : base(Handle3.None)
    {
        InitializeBuilder(this, output);
    }

    protected static void InitializeBuilder(TextNodeBuilder builder, TextAccumulator output)
    {
        ResolverBase.InitializeBase(builder);
        builder.Output = output;
    }

    public static string NormalizeText(string text)
    {
        // Splits the text on one decoded separator and passes the result to Format with another
        // decoded string. The same separator also wraps each signature in InsertAt and Insert.
        return StringFunctions.SplitText(text, StringDecoder2.GetString(1580700880)).Format(StringDecoder2.GetString(1579489902));
    }

    public override void InsertAt(ChartNode node, object state, bool flag)
    {
        if ((node.DomElement != null) && !node.HasOpenNode() && !node.HasSingleNodeFlag())
        {
            TextAccumulator output = this.Output;
            // Each line is the separator, the normalized signature, the separator again and
            // lineEnd, all escaped as a single value when appended.
            string text = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580700880), NormalizeText(SignatureRenderer.RenderSignature(Strategy.Modern, node, false))), StringDecoder2.GetString(1580700880)), lineEnd);
            output.Builder.Append(TextEscaper.DescribeValue(text));
        }
    }

    public override void Insert(ChartNode node, object state)
    {
        if ((node != null) && !node.HasOpenNode() && !node.HasSingleNodeFlag())
        {
            // Pieces end with closingMarker instead of lineEnd, so several nodes collect into one
            // string until RemoveElement writes it out.
            this.CurrentText = StringOps.Concat(this.CurrentText, StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580700880), NormalizeText(SignatureRenderer.RenderSignature(Strategy.Modern, node, false))), StringDecoder2.GetString(1580700880)), closingMarker));
        }
    }

    public override void AddElement(RouteGroup group)
    {
        this.CurrentText = string.Empty;
    }

    public override void RemoveElement(RouteGroup group)
    {
        if (!group.IsStartLocked)
        {
            // Drops the final character of the collected text, then writes the text and lineEnd as
            // two escaped values. Groups with IsStartLocked set write nothing.
            this.CurrentText = StringFunctions.SubstringOptional(this.CurrentText, 0, new OptionalValue<int>(this.CurrentText.Length - 1, true));
            this.Output.Builder.Append(TextEscaper.DescribeValue(this.CurrentText));
            this.Output.Builder.Append(TextEscaper.DescribeValue(lineEnd));
        }
    }

    public override object SetMember(string name, int id, object value, bool flag)
    {
        // The member id selects the field: one id sets Output, cast to TextAccumulator, and
        // another sets CurrentText from the value's text form. Any other id goes to the base
        // resolver.
        if (id != 4948934)
        {
            if (id == 1202919412)
            {
                this.CurrentText = StringOps.ToText(value);
                return value;
            }
        }
        else
        {
            this.Output = (TextAccumulator)value;
            return value;
        }

        return base.SetMember(name, id, value, flag);
    }

    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
            case 4948934:
                return this.Output;
            case 864405661:
                // These four ids return method bindings on this builder. The two field ids shared
                // with SetMember return Output and CurrentText.
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440672), 864405661);
            case 913112196:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579441078), 913112196);
            case 2090445131:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440735), 2090445131);
            case 1504697027:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440782), 1504697027);
            case 1202919412:
                return this.CurrentText;
        }

        return base.GetFlags(name, id, first, second, third);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        // Adds two decoded member names before the base class adds its own.
        names.Add(StringDecoder2.GetString(1580697464));
        names.Add(StringDecoder2.GetString(1580931080));
        base.SetHandler(names);
    }
}
