/*
 * Two-state origin marker: Off (byte 0) names "author" and On (byte 1) names "user-agent", and
 * GetPrefix puts "origin:" in front. Equality compares the byte, so a default struct equals Off.
 */
using System;

internal struct ToggleValue : IKindCode, ISelectorPart, IEquatable<ISelectorPart>, IEquatable<ToggleValue>
{
    internal static readonly ToggleValue Off = new ToggleValue(0);

    internal static readonly ToggleValue On = new ToggleValue(1);

    private readonly byte value;

    private ToggleValue(byte value)
    {
        this.value = value;
    }

    public string GetPrefix()
    {
        return "origin:" + GetSuffix();
    }

    public string GetSuffix()
    {
        // Any byte other than 0 gives "user-agent".
        return value == 0 ? "author" : "user-agent";
    }

    public bool Equals(ToggleValue obj)
    {
        return this.value == obj.value;
    }

    public bool Equals(ISelectorPart obj)
    {
        return obj is ToggleValue toggleValue && this.Equals(toggleValue);
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        return obj is ToggleValue toggleValue && this.Equals(toggleValue);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }
}
