/// <summary>
/// Accumulates one text entry per chart node in a TextAccumulator. On Render it wraps the buffered
/// entries in a header that states the entry count twice and stores the result in lastValue.
/// _entryCount serves both as the running index returned by AddEntry and as the count that Render
/// writes. The dynamic overrides expose the count, the buffer and two methods by numeric id.
/// </summary>
internal sealed class FieldCodeBuilder : PropertyValue
{
    public TextAccumulator _buffer;
    public int _entryCount;

    public FieldCodeBuilder() : base(default(Handle3))
    {
        Initialize(this);
    }

    /// <summary>
    /// Starts with an empty buffer and zero entries, then lets PropertyValue reset its own value.
    /// </summary>
    protected static void Initialize(FieldCodeBuilder builder)
    {
        builder._entryCount = 0;
        builder._buffer = new TextAccumulator();
        PropertyValue.ResetValue(builder);
    }

    /// <summary>
    /// A collapsed node gets its escaped signature alone. Any other node gets the signature between
    /// a closing string and an opening string, and the opening string depends on whether the
    /// signature contains a special character. Returns the zero-based index of the new entry, so
    /// the first call returns 0 and the third returns 2.
    /// </summary>
    public int AddEntry(ChartNode node)
    {
        _buffer.Builder.Append(StringDecoder2.GetString(1579359706));
        string signature = SignatureRenderer.RenderSignature(Strategy.Compact, node, node.GetIsVerbose());
        if (node.GetIsCollapsed())
        {
            _buffer.Builder.Append(TextEscaper.DescribeValue(signature));
        }
        else
        {
            if (TextUtilities.ContainsSpecialChar(signature))
            {
                _buffer.Builder.Append(StringDecoder2.GetString(1579359727));
            }
            else
            {
                _buffer.Builder.Append(StringDecoder2.GetString(1579359628));
            }
            _buffer.Builder.Append(TextEscaper.DescribeValue(signature));
            _buffer.Builder.Append(StringDecoder2.GetString(1579359622));
        }
        _buffer.Builder.Append(StringDecoder2.GetString(1579359643));
        _entryCount++;
        return _entryCount - 1;
    }

    /// <summary>
    /// Rebuilds lastValue from the buffer without clearing it, so repeated calls give the same text
    /// until more entries are added.
    /// </summary>
    public override void Render(ScriptContext4 context)
    {
        string text = StringOps.Concat(StringDecoder2.GetString(1579359663), StringDecoder2.GetString(1579368258));
        text = StringOps.Concat(text, StringDecoder2.GetString(1579359329));
        text = StringOps.Concat(text, StringOps.AsString(_entryCount));
        text = StringOps.Concat(text, StringDecoder2.GetString(1579359345));
        text = StringOps.Concat(text, StringOps.AsString(_entryCount));
        text = StringOps.Concat(text, StringDecoder2.GetString(1580708027));
        text = StringOps.Concat(text, _buffer.Builder.ToString());
        lastValue = StringOps.Concat(text, StringDecoder2.GetString(1579359263));
    }

    /// <summary>
    /// Writing the count id truncates the double toward zero, so 2.9 becomes 2; later AddEntry
    /// calls number from that value.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        if (id == 1248019663)
        {
            _entryCount = (int)value;
            return value;
        }
        return base.GetDoubleWithFlag(name, id, value, flag);
    }

    public override object SetMember(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 1248019663:
                _entryCount = StringOps.ToInt32(value);
                return value;
            case 1474602589:
                // The cast throws InvalidCastException when the value is not a TextAccumulator.
                _buffer = (TextAccumulator)value;
                return value;
            default:
                return base.SetMember(name, id, value, flag);
        }
    }

    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
            case 1248019663:
                return _entryCount;
            case 1248817431:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579359264), 1248817431);
            case 1474602589:
                return _buffer;
            case 1830869467:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579359250), 1830869467);
            default:
                return base.GetFlags(name, id, first, second, third);
        }
    }

    public override double GetNumberWithFlags(string name, int id, bool first, bool second)
    {
        if (id == 1248019663)
        {
            return _entryCount;
        }
        return base.GetNumberWithFlags(name, id, first, second);
    }

    public override object Invoke(string name, int id, object[] args)
    {
        if (id == 1248817431)
        {
            return AddEntry((ChartNode)args[0]);
        }
        if (id == 1830869467)
        {
            return StringOps.InvokeMember(this, name, args);
        }
        return base.Invoke(name, id, args);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1580718927));
        names.Add(StringDecoder2.GetString(1579359438));
        base.SetHandler(names);
    }
}
