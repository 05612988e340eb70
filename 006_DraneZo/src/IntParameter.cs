/// <summary>
/// An integer level parameter. Parse reads the integer between the first two characters and the
/// last, so a six-character text yields its three middle characters. Write emits only levels 0 to
/// 3, and ToString fills a string-table template with the level.
/// </summary>
internal sealed class IntParameter : AttributeBase
{
    private int level;

    public override string DisplayName()
    {
        return StringTable2.GetString2(2121772353);
    }

    public int get_Level()
    {
        return level;
    }

    public void set_Level(int newValue)
    {
        level = newValue;
    }

    public override int Parse(string text)
    {
        string inner = text.Substring(2, text.Length - 1 - 2);
        level = int.Parse(inner);
        return 0;
    }

    public override void Write(IOutputBuffer output)
    {
        if (level >= 0 && level <= 3)
        {
            output.WriteLevel(level);
        }
    }

    public override string ToString()
    {
        return AttributeBase.Prefix + StringTable2.GetString2(2121772363).Replace(StringTable2.GetString2(2122302423), level.ToString());
    }
}
