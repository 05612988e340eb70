using System.Runtime.CompilerServices;

/// <summary>
/// Option parser
/// </summary>
internal sealed class OptionParser
{
    /// <summary>
    /// Query context
    /// </summary>
    private readonly XmlQueryContext context;

    public OptionParser(XmlQueryContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// Checks whether the text starts with two dashes and has more after them
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsLongOption(string text)
    {
        // A bare "--" is not an option; at least one character must follow the two dashes, e.g.
        // "--x" qualifies.
        return text.Length > 2 && text[0] == '-' && text[1] == '-';
    }

    /// <summary>
    /// Checks whether the text starts with two dashes and has more after them
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsLongOption(NullableText text)
    {
        // Same rule as the string overload, applied to a nullable text.
        return text.GetLength() > 2 && text[0] == '-' && text[1] == '-';
    }
}
