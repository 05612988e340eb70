/// <summary>
/// Emits the start and end of an object as a pair of rules sharing one EmitContext. ApplyRule
/// writes table tokens at indent 0, adding a leading token when not at top level and then an
/// Indenter; at any deeper indent it raises the indent by one. It then pushes an Object state.
/// RevertRule writes closing tokens, adds a newline at indent 0, lowers any nonzero indent and pops
/// the state. Each ApplyRule needs a matching RevertRule to keep indent and state balanced. Both
/// kind queries always report Greater.
/// </summary>
internal sealed class ProcessingRule : CommandBase5
{
    public override bool ApplyRule(Element6 aFriend, EmitContext aOp)
    {
        int depth = default(int);
        if (aOp.GetIndent() == 0)
        {
            if (!aOp.GetIsTopLevel())
            {   // not root
                aOp.GetPool().WriteToken(aOp, StringTable5.Lookup(-844702103));
            }

            aOp.GetPool().WriteToken(aOp, StringTable5.Lookup(-845068307));
            aOp.GetPool().Add(new Indenter());
        }
        else
        {   // nested objects
            EmitContext op = aOp;
            int temp = aOp.GetIndent();
            depth = temp;
            op.SetIndent(depth + 1);
        }

        aOp.PushState(GroupKind.Object);
        return false;
    }

    public override bool RevertRule(Element6 aFriend, EmitContext _aOp)
    {
        int depth = default(int);

        if (!_aOp.GetIsTopLevel() || _aOp.GetPool().IsFormatted())
        {   // root or not root with formatted result
            _aOp.GetPool().WriteToken(_aOp, StringTable5.Lookup(-844702103));
        }

        if (_aOp.GetIndent() == 0)
        {
            _aOp.GetPool().NewLine();
        }

        _aOp.GetPool().WriteToken(_aOp, StringTable5.Lookup(-845068307));

        // decreasing indent step
        if (_aOp.GetIndent() != 0)
        {
            EmitContext op = _aOp;
            int temp = _aOp.GetIndent();
            depth = temp;
            op.SetIndent(depth - 1);
        }

        _aOp.PopAndRelease();
        return false;
    }

    public override CompareResult GetKind(EmitContext aOp)
    {
        return CompareResult.Greater;
    }

    public override CompareResult GetPairKind(EmitContext aOp, EmitContext aOptr)
    {
        return CompareResult.Greater;
    }
}
