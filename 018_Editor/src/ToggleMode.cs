/*
 * Three-state flag (Off, On, Mixed) held in one byte. Equality compares the byte, and the hash
 * code is the byte itself (0, 1 or 2), so a default instance equals Off.
 */
using System;

internal struct ToggleMode : IEquatable<ToggleMode>, IKey
{
    private readonly byte value;

    private ToggleMode(byte a) => this.value = a;

    public static readonly ToggleMode Off = new ToggleMode((byte) 0);
    public static readonly ToggleMode On = new ToggleMode((byte) 1);
    public static readonly ToggleMode Mixed = new ToggleMode((byte) 2);
    public bool Equals(ToggleMode a) => (int) value == (int) a.value;

    public override bool Equals(object a)
    {
        if (Guard.IsNull(a))
            return false;
        // Boxed values of any other type return false.
        return a is ToggleMode && this.Equals((ToggleMode) a);
    }

    public override int GetHashCode() => (int) value;

    public static bool operator ==(ToggleMode a, ToggleMode b) => a.Equals(b);

    public static bool operator !=(ToggleMode a, ToggleMode b) => !a.Equals(b);
}
