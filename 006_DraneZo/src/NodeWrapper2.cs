/// <summary>
/// Parser support that routes token access, error recovery and messages through an IObjectModel
/// node. LookAhead(1) supplies the current token for reading children and for reporting errors and
/// warnings. CreateMissingNode builds a placeholder token whose message includes the expected
/// token's name. SkipUntilBalanced calls Reset once per token until it reaches kind 3 at depth zero
/// or Unset. It counts kind 2 as opening and kind 3 as closing; a first token with zero flags is
/// reset alone. FormatMessage takes the exception's location from the store, falling back to the
/// token's index and text.
/// </summary>
internal sealed class NodeWrapper2 : IScannerOwner
{
    protected internal IObjectModel node;

    public NodeWrapper2(IObjectModel model)
    {
        SetNode(model);
    }

    public NodeWrapper2(IObjectModel model, ParserState3 state)
        : base(state)
    {
        SetNode(model);
    }

    private void SetNode(IObjectModel model)
    {
        node = model;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return node.GetName();
    }

    protected override object ReadChild(IRowCounter counter)
    {
        object result = ((IObjectModel)counter).LookAhead(1);
        return result;
    }

    protected override object CreateMissingNode(IRowCounter counter, ScriptException2 exception, int tokenType, GrammarRule rule)
    {
        string message = StringDecoder2.DecodeString(1580708040) + GetTokenNames()[tokenType] + StringDecoder2.DecodeString(1580706472);
        return new WrapperNode2((Token2)new SourceSpan(tokenType, message));
    }

    public override void Close()
    {
        base.Close();
        if (node != null)
        {
            node.Decrement(0);
        }
    }

    public override void SkipUntilBalanced(IRowCounter counter)
    {
        ParseState.isDone = false;
        ParseState.hasError = false;
        object token = node.LookAhead(1);
        if (node.GetStore().GetFlags(token) == 0)
        {
            node.Reset();
            return;
        }
        int depth = 0;
        int kind = node.GetStore().GetIndex(token);
        while (kind != DefaultValues.Unset && (kind != 3 || depth != 0))
        {
            node.Reset();
            token = node.LookAhead(1);
            kind = node.GetStore().GetIndex(token);
            if (kind == 2)
            {
                depth++;
            }
            else if (kind == 3)
            {
                depth--;
            }
        }
        node.Reset();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IRowCounter GetCounter()
    {
        return node;
    }

    protected internal override void ThrowUnexpected(IRowCounter counter, int tokenType, GrammarRule rule)
    {
        throw new OffsetEntry(tokenType, (IObjectModel)counter);
    }

    public override string FormatDetails(ScriptException2 exception)
    {
        string[] parts = new string[7];
        parts[0] = GetSourceName();
        parts[1] = StringDecoder2.DecodeString(1580711197);
        parts[2] = exception.hasFallback ? StringDecoder2.DecodeString(1580711214) : string.Empty;
        parts[3] = StringDecoder2.DecodeString(1580706544);
        parts[4] = exception.GetStartColumn().ToString();
        parts[5] = StringDecoder2.DecodeString(1580706436);
        parts[6] = exception.GetEndColumn().ToString();
        return string.Concat(parts);
    }

    public override string FormatMessage(ScriptException2 exception, string[] tokenNames)
    {
        IObjectStore store = ((IObjectModel)exception.GetEngine()).GetStore();
        exception.SetLocation(store.GetKey(exception.GetTarget()));
        if (exception.GetLocation() == null)
        {
            exception.SetLocation(new SourceSpan(store.GetIndex(exception.GetTarget()), store.GetText(exception.GetTarget())));
        }
        return base.FormatMessage(exception, tokenNames);
    }

    public void ReportError(string message, int code)
    {
        base.ReportError(message, code, node.LookAhead(1));
    }

    public void ReportWarning(string message, int code)
    {
        base.ReportWarning(message, code, node.LookAhead(1));
    }
}
