/// <summary>
/// Set of layout parameters.
/// </summary>
internal sealed class ParameterSet2 : ConfigNode
{
    /// <summary>
    /// Looks up a numeric item by key and narrows it to float; ReadFloatTwo follows the same
    /// pattern with another key.
    /// </summary>
    public float ReadFloatOne()
    {
        return (float)FindItem(StringDecoder2.GetString(1580922191)).GetNumber();
    }

    public float ReadFloatTwo()
    {
        return (float)FindItem(StringDecoder2.GetString(1581229856)).GetNumber();
    }

    /// <summary>
    /// Casts the number straight to the enum, so a value with no matching member passes through
    /// unchecked.
    /// </summary>
    public EnumNameParser.PageOrientation ReadKind()
    {
        return (EnumNameParser.PageOrientation)FindItem(StringDecoder2.GetString(1580378071)).GetNumber();
    }

    /// <summary>
    /// Returns a new, empty ParameterSet2 on each call.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new ParameterSet2();
    }

    internal static string BuildName()
    {
        return StringDecoder2.GetString(1580679283);
    }

    /// <summary>
    /// Delegates to the static BuildName, so the static name and the instance name always match.
    /// </summary>
    internal override string GetName()
    {
        return BuildName();
    }
}
