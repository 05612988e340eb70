/*
 * Style value that pairs an optional CSS value with an optional border, either of which may be
 * null. The internal constructor sets only the first part, to CssValue.Empty. ToString chooses
 * among three looked-up format strings depending on which parts are present.
 */
using System;

internal sealed partial class OptionalPair : StyleValue, IBorder, IEquatable<IBorder>, IEquatable<OptionalPair>
{
    private CssValue? first;
    private Border? second;

    internal OptionalPair()
    {
        first = CssValue.Empty;
    }

    private OptionalPair(CssValue? first, Border? second)
    {
        this.first = first;
        this.second = second;
    }

    public override string ToString()
    {
        string firstText = first.HasValue ? first.Value.ToString() : null;
        string secondText = second.HasValue ? second.Value.ToString() : null;
        // If only the second part is present, the first format is used. If only the first is
        // present, the second is used. If both or neither are present, the two-argument format is
        // used, with null for any missing part.
        if (firstText == null && secondText != null)
        {
            return string.Format(StringTable.Lookup(2080190131), secondText);
        }
        if (firstText != null && secondText == null)
        {
            return string.Format(StringTable.Lookup(2080190148), firstText);
        }
        return string.Format(StringTable.Lookup(2080190170), firstText, secondText);
    }

    public bool Equals(OptionalPair other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // An object of another type becomes null here before it reaches AreEqual.
        OptionalPair other = obj as OptionalPair;
        return AreEqual(this, other);
    }

    public static bool operator ==(OptionalPair a, OptionalPair b)
    {
        return AreEqual(a, b);
    }

    public static bool operator !=(OptionalPair a, OptionalPair b)
    {
        return !AreEqual(a, b);
    }
}
