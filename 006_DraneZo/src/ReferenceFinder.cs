/// <summary>
/// Scans the stack from the top index down and returns the nearest RecordBase2 item, or null when
/// none is present or the stack is empty.
/// </summary>
internal sealed class ReferenceFinder : ValueStack
{
    public RecordBase2 FindLastResource()
    {
        for (int i = Size - 1; i >= 0; --i)
            if (Items[i] is RecordBase2)
            {
                return (RecordBase2)Items[i];
            }

        return null;
    }

    public override string ToString()
    {
        return "FontState";
    }
}
