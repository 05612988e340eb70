/// <summary>
/// Holds a block name, returned by both getters, and writes it to an OutputWriter between a decoded
/// prefix and a closing brace.
/// </summary>
internal sealed class BlockWriter : TextElementBase
{
    private readonly string blockName;
    internal BlockWriter(string blockName)
    {
        this.blockName = blockName;
    }

    internal string GetBlockName()
    {
        return blockName;
    }

    internal override string GetTextName()
    {
        return blockName;
    }

    internal override void WriteTo(OutputWriter writer, bool flag)
    {
        writer.Append(StringDecoder2.GetString(1579588103)).Append(blockName).AppendChar('}');
    }
}
