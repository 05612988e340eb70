/// <summary>
/// Builds a level node from the attribute text's length during Initialize, runs the base
/// initialization, then renders the node; WriteEntries writes that node's identifier.
/// </summary>
internal sealed class ResourceSection : NamedBase
{
    private LevelNode level;

    public override void Initialize(StreamTableWriter writer)
    {
        level = new LevelNode(GetLayoutHost());
        level.SetLevel((int)GetTextForAttributes().Length);
        base.Initialize(writer);
        level.Render(writer);
    }

    /// <summary>
    /// Initialize must run first, because level stays null until then.
    /// </summary>
    internal override void WriteEntries(StreamTableWriter writer)
    {
        writer.WriteNameValue(StringDecoder2.DecodeString(1580294002), level.GetIdentifier());
    }

    internal override string SectionName()
    {
        return StringDecoder2.DecodeString(1580293891);
    }
}
