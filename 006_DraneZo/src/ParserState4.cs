/// <summary>
/// Holds mutable parser settings: three characters named prefix, suffix and separator, plus two
/// integers, depth and step. Each has a get and set pair with no validation. The characters and
/// depth start at their zero defaults, and step starts at 1.
/// </summary>
internal sealed class ParserState4
{
    private char prefix;
    private char suffix;
    private char separator;
    private int depth;
    private int step = 1;

    internal char GetPrefix()
    {
        return prefix;
    }

    internal void SetPrefix(char value)
    {
        prefix = value;
    }

    internal char GetSuffix()
    {
        return suffix;
    }

    internal void SetSuffix(char value)
    {
        suffix = value;
    }

    internal char GetSeparator()
    {
        return separator;
    }

    internal void SetSeparator(char value)
    {
        separator = value;
    }

    internal int GetDepth()
    {
        return depth;
    }

    internal void SetDepth(int value)
    {
        depth = value;
    }

    internal int GetStep()
    {
        return step;
    }

    internal void SetStep(int value)
    {
        step = value;
    }
}
