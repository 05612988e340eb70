/// <summary>
/// Parses an integer level from text by dropping the two leading characters and the trailing one,
/// so "ab2)" gives 2. Only levels 0 to 2 reach the context's SetOpacity. ToString puts the level
/// into a decoded template after the default label.
/// </summary>
internal sealed class LevelAction : NumberFormatterBase
{
    private int level;

    public override string GetKey()
    {
        return StringDecoder2.DecodeString(1581197400);
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Text shorter than three characters makes Substring throw.
        string number = text.Substring(2, text.Length - 1 - 2);
        level = int.Parse(number);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (level > -1 && level < 3)
        {
            context.SetOpacity(level);
        }
    }

    public override string ToString()
    {
        string template = StringDecoder2.DecodeString(1581197394);
        string placeholder = StringDecoder2.DecodeString(1580711850);
        return string.Concat(NumberFormatterBase.DefaultLabel, template.Replace(placeholder, level.ToString()));
    }
}
