using System;

using Aspose;

internal sealed class PaddingBottomValue : StyleValueBase, IEquatable<PaddingBottomValue>
{
    public const string Name = "padding-bottom";

    public PaddingBottomValue()
    {
    }

    private PaddingBottomValue(byte keyword)
        : base(keyword)
    {
    }

    private PaddingBottomValue(ValueHandle value)
        : base(value)
    {
    }

    public static readonly PaddingBottomValue Zero = new PaddingBottomValue((byte)0);

    public static readonly PaddingBottomValue Px = new PaddingBottomValue((byte)1);

    public static readonly PaddingBottomValue Percent = new PaddingBottomValue((byte)2);

    public static readonly PaddingBottomValue Inherit = new PaddingBottomValue((byte)3);

    public bool Equals(PaddingBottomValue other)
    {
        return StyleValueBase.dzc(this, other);
    }

    public override int GetHashCode()
    {
        return 555 * base.GetHashCode();
    }

    public static bool operator ==(PaddingBottomValue left, PaddingBottomValue right)
    {
        return StyleValueBase.dzc(left, right);
    }

    public static bool operator !=(PaddingBottomValue left, PaddingBottomValue right)
    {
        return !StyleValueBase.dzc(left, right);
    }
}
