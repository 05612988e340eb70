/// <summary>
/// Holds two non-null strings beside two handles passed to the base; the strings are set once
/// during construction and read through internal getters.
/// </summary>
internal sealed class TextPair : ObjectBase
{
    private string first;
    private string second;

    public TextPair(string first, string second, Handle firstHandle, Handle secondHandle)
               : base(firstHandle, secondHandle)
    {
        // Runs after the base constructor, so a null argument throws with the base already built.
        if (first != null)
        {
            SetFirst(first);
        }
        else
        {
            throw new System.ArgumentNullException(StringTable2.GetString2(-1500551613));
        }

        // Checked only once first is non-null.
        if (second != null)
        {
            SetSecond(second);
        }
        else
        {
            throw new System.ArgumentNullException(StringTable2.GetString2(-1500551556));
        }
    }

    internal string GetFirst()
    {
        return first;
    }

    private void SetFirst(string value)
    {
        first = value;
    }

    internal string GetSecond()
    {
        return second;
    }

    private void SetSecond(string value)
    {
        second = value;
    }
}
