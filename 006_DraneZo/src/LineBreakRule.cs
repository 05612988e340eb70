/// <summary>
/// Emit rule for list groups. Begin pushes a List state, marks the context inline, adds an
/// IndentedListFormatter to the pool only if none is there, moves column 0 to 1 and saves the
/// counter. End pops the state, restores the saved counter, removes a formatter once no List state
/// is left on the stack, and sets busy only when the new top state is still List. The Classify
/// methods return Keep, Break or None from the target flags and from whether the source node is
/// opening or closing. EvaluateLeadingText keeps when only spaces and line breaks lie between the
/// position and enclosing transparent block-level parents.
/// </summary>
internal sealed class LineBreakRule : CommandBase5
{
    private int savedCounter;

    public override bool Begin(Element6 element, EmitContext context)
    {
        context.PushState(GroupKind.List);
        context.SetIsInline(true);
        if (!context.GetPool().HasFormatter(typeof(IndentedListFormatter)))
        {
            context.GetPool().AddFormatter(new IndentedListFormatter());
        }

        if (context.GetColumn() == 0)
        {
            context.SetColumn(1);
        }

        savedCounter = context.GetCounter();
        return false;
    }

    public override bool End(Element6 element, EmitContext context)
    {
        context.PopAndRelease();
        context.SetCounter(savedCounter);
        GroupKind[] array = context.GetStateArray();
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == GroupKind.List)
            {
                flag = true;
                break;
            }
        }

        if (!flag)
        {
            context.GetPool().RemoveFormatter();
        }

        if (context.PeekState() == GroupKind.List)
        {
            context.SetIsBusy(true);
        }
        else
        {
            context.SetIsBusy(false);
        }

        return false;
    }

    public override CompareResult EvaluateLeadingText(EmitContext context)
    {
        if (IsBlankBefore(context.GetParent(), context.GetPosition()))
        {
            return CompareResult.Keep;
        }

        if (context.GetSource().GetKind() == NodeKind6.Opening)
        {
            return CompareResult.Break;
        }

        return CompareResult.Keep;
    }

    public override CompareResult ClassifyBefore(EmitContext current, EmitContext next)
    {
        if ((current.GetTarget().GetFlags() & NodeFlags.Heading) == NodeFlags.Heading)
        {
            if (current.GetSource().GetKind() == NodeKind6.Opening)
            {
                return CompareResult.Keep;
            }
        }

        if ((current.GetTarget().GetFlags() & NodeFlags.Block) == NodeFlags.Block)
        {
            if (current.GetSource().GetKind() == NodeKind6.Opening)
            {
                return CompareResult.Keep;
            }
        }

        if ((current.GetTarget().GetFlags() & NodeFlags.List) == NodeFlags.List)
        {
            return CompareResult.Keep;
        }

        return CompareResult.Break;
    }

    private bool IsBlankBefore(EmitContext parent, int position)
    {
        while (parent != null && parent.GetTarget().IsBlockLevel())
        {
            if ((parent.GetTarget().GetFlags() & NodeFlags.Transparent) != NodeFlags.Transparent)
            {
                return false;
            }

            string text = parent.GetPool().GetText().ToString(parent.GetPosition(), position - parent.GetPosition());
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c != ' ')
                {
                    if (c != '\r' && c != '\n')
                    {
                        return false;
                    }
                }
            }

            position = parent.GetPosition();
            parent = parent.GetParent();
        }

        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override NodeFlags GetFlags()
    {
        return NodeFlags.List;
    }

    public override CompareResult ClassifyAfter(EmitContext current, EmitContext next)
    {
        if ((next.GetTarget().GetFlags() & NodeFlags.Transparent) == NodeFlags.Transparent)
        {
            if (current.GetSource().GetKind() == NodeKind6.Closing)
            {
                return CompareResult.Keep;
            }
        }

        if ((next.GetTarget().GetFlags() & NodeFlags.Transparent) == NodeFlags.Transparent)
        {
            return CompareResult.Break;
        }

        return CompareResult.None;
    }

    public override CompareResult ClassifyAlone(EmitContext current, EmitContext next)
    {
        if ((next.GetTarget().GetFlags() & NodeFlags.Transparent) == NodeFlags.Transparent)
        {
            return CompareResult.Break;
        }

        return CompareResult.None;
    }
}
