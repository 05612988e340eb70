/*
 * Stack operation that pops a name key and a target, resolves them, and reports the outcome by
 * pushing values back onto the evaluation stack.
 */
using System;
using System.Linq;

[Serializable]
internal sealed class ObjectWriter : KnownTypeRegistry
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844233242);
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        DocumentItem target;
        NamedKey key = stack.PopName();
        IsKnownName(key.Name());
        target = null;
        // The top of the stack decides the target: a name is popped, a text segment is only peeked
        // as an array reference, and anything else is popped as an item.
        if (stack.MatchesTypes(typeof(NamedKey)))
        {
            target = stack.PopName();
        }
        else if (stack.MatchesTypes(typeof(TextSegment6)))
        {
            target = stack.PeekAsArrayRef();
        }
        else
        {
            target = stack.PopItem();
        }
        ActionRegistry2 action = ResolveTarget(stack, key, target);
        // If nothing resolves, one more item is popped and 2 or 1 is pushed, followed by -1 and
        // true. A 2 is pushed only for the default name when the font in the section's named entry
        // matches the target's text.
        if (action == null)
        {
            ConfigSection section;
            DocumentItem item = stack.PopItem();
            if (key.Name().Equals(KnownTypeRegistry.DefaultName))
            {
                section = (ConfigSection)(object)item;
                if (section.GetEntries().ContainsKey(new NamedKey(StringTable5.Lookup(-845041637))))
                {
                    if (((FontReference2)(object)section.GetEntryByName(StringTable5.Lookup(-845041637))).GetFont().GetDescriptor().GetName().Equals(target.ToString()))
                    {
                        stack.Push(2);
                    }
                    else
                    {
                        stack.Push(1);
                    }
                }
                else
                {
                    stack.Push(1);
                }
            }
            else
            {
                stack.Push(1);
            }
            stack.Push(-1);
            stack.Push(true);
        }
        else if (action is ErrorResult)
        {
            stack.Push(false);
        }
        else
        {
            DocumentItem.ReportError(stack, action);
        }
        // Returns true on every path; the result is carried by the pushed values.
        return true;
    }
}
