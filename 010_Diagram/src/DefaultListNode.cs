/// <summary>
/// Text node preset with id 1, a table-looked-up label and flags 16425.
/// </summary>
internal sealed class DefaultListNode : TextNodeBase
{
    public DefaultListNode()
        : base(1, StringTable.GetString2(-231448425), 16425)
    {
    }
}
