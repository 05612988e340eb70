/// <summary>
/// Fixed token descriptor: kind 1, a relationships part path and a numeric identifier.
/// </summary>
internal sealed class TextFieldRecord2 : LabeledIntToken
{
    public TextFieldRecord2()
        : base(1, "vsd/visio/_rels/masters.xml", 1073742024)
    {
    }
}
