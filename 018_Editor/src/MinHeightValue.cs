using System;

using Aspose;

internal partial struct MinHeightValue : IAnchorToken, IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<MinHeightValue>
{
    public const string Name = "min-height";

    private readonly byte keyword;

    private readonly CssValue value;

    private MinHeightValue(byte keywordValue)
    {
        keyword = keywordValue;
        value = CssValue.czj;
    }

    private MinHeightValue(CssValue cssValue)
    {
        keyword = 0;
        value = cssValue;
    }

    public static readonly MinHeightValue Auto = new MinHeightValue((byte)0);

    public static readonly MinHeightValue MinContent = new MinHeightValue((byte)1);

    public static readonly MinHeightValue MaxContent = new MinHeightValue((byte)2);

    public static readonly MinHeightValue FitContent = new MinHeightValue((byte)3);

    public static readonly MinHeightValue Stretch = new MinHeightValue((byte)4);

    public bool Equals(MinHeightValue other)
    {
        return keyword == other.keyword && value == other.value;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return obj is MinHeightValue other && Equals(other);
    }

    public override int GetHashCode()
    {
        return keyword.GetHashCode() * 397 ^ value.GetHashCode();
    }

    public static bool operator ==(MinHeightValue left, MinHeightValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(MinHeightValue left, MinHeightValue right)
    {
        return !left.Equals(right);
    }
}
