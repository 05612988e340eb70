/// <summary>
/// Wraps an integer level and exposes it as a label, as a ratio and as a single glyph entry.
/// </summary>
internal class TertiaryChild : IBlockProvider, INamed2
{
    private int level;

    public TertiaryChild(int val)
    {
        level = val;
    }

    internal int GetLevel()
    {
        return level;
    }

    internal void SetLevel(int value)
    {
        level = value;
    }

    public float GetLevelRatio()
    {
        // Divides by 20 in floating point, so a level of 30 gives 1.5.
        return level / 20f;
    }

    public virtual QualifiedName2[] GetTables()
    {
        return new QualifiedName2[0];
    }

    public virtual ChildNode[] GetGlyphs()
    {
        ChildNode[] obj = new ChildNode[1];
        // The single glyph pairs a fixed table name with the level's decimal text.
        obj[0] = new ChildNode(StringTable5.Lookup(-844727135), level.ToString());
        return obj;
    }

    public string GetLabel()
    {
        return level.ToString();
    }
}
