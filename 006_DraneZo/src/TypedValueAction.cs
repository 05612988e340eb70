/*
 * Pops a type key and reads a value that is either a name or a string, then either puts the value,
 * wrapped, in place of the top operand for the default type or removes it from that type's
 * section, reporting an error for an unsupported value or a missing section.
 */
using System;

[Serializable]
internal sealed class TypedValueAction : KnownTypeRegistry
{
    public override string DisplayName()
    {
        return StringTable5.Lookup(-844232469);
    }

    public override bool ThrowUnsupported(EvalStack a)
    {
        NamedKey typeKey = a.PopKey();
        IsKnownName(typeKey.Name());
        string value = null;
        if (a.MatchesTypes(typeof(NamedKey)))
        {
            value = a.PopKey().Name();
        }
        else if (a.MatchesTypes(typeof(TextSegment6)))
        {
            // The string operand is only peeked here, while a name operand is popped.
            value = a.PeekAsArrayRef().GetString();
        }
        else
        {
            DocumentItem.ReportError(a, new UnsupportedError());
            return true;
        }

        if (typeKey.Name().Equals(KnownTypeRegistry.DefaultName))
        {
            // This is the only path that returns false; every other path returns true.
            a.GetOperandList().Pop();
            ((ObjectList)a.GetOperandList()).Push(new LowSurrogate(new NamedKey(value)));
            return false;
        }

        ConfigSection section = FindTypeIn(a, typeKey.Name(), true);
        if (section == null)
        {
            DocumentItem.ReportError(a, new EmptyResultMarker());
            return true;
        }
        section.RemoveEntry(new NamedKey(value));
        return true;
    }
}
