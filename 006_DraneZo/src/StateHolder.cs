/// <summary>
/// Wraps a CodeTable2 as a cell value of element kind State; the table is set once at construction,
/// passed to ehty on Release, and compared by reference identity.
/// </summary>
internal sealed class StateHolder : CellValue2
{
    private readonly CodeTable2 state;

    internal StateHolder(TokenKind3 kind, CodeTable2 table)
        : base(ElementKind4.State, kind)
    {
        state = table;
    }

    internal StateHolder(TokenKind3 kind, byte flags, CodeTable2 table)
        : base(ElementKind4.State, kind, flags)
    {
        state = table;
    }

    internal CodeTable2 GetState()
    {
        return state;
    }

    internal override void Release()
    {
        // A holder built with a null table releases nothing.
        if (state != null)
        {
            state.ehty();
        }
    }

    internal override bool __n1edef9f1220572798b0d7b9b(CellValue2 other, bool strict = true)
    {
        if (!base.__n1edef9f1220572798b0d7b9b(other, strict))
        {
            return false;
        }

        StateHolder holder = other as StateHolder;
        if (holder == null)
        {
            return false;
        }

        // Holders match only when the base checks pass and both hold the same table instance, so
        // two distinct tables never match, whatever they contain.
        return (state == null && holder.state == null) || ReferenceEquals(state, holder.state);
    }
}
