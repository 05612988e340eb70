/// <summary>
/// A text node built with the fixed base values 2 and 16395 and one string from the table.
/// </summary>
internal sealed class PresetTextNode : TextNodeBase
{
    public PresetTextNode()
        : base(2, StringTable.GetString2(-231448288), 16395)
    {
    }
}
