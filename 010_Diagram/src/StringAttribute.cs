/// <summary>
/// A writer node holding one string: WriteTo emits it under one fixed key, and GetNameKey returns
/// another.
/// </summary>
internal sealed class StringAttribute : ShapeWriterBase
{
    private readonly string value;

    internal StringAttribute(BlockContext context, string value) : base(context)
    {
        this.value = value;
    }

    internal override void WriteTo(StringTableWriter writer)
    {
        writer.mov(StringTable.GetString2(-231352604), value);
    }

    internal override string GetNameKey()
    {
        return StringTable.GetString2(-231356047);
    }
}
