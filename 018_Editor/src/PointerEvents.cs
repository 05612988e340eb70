/*
 * One-byte keyword value for the pointer-events property, with thirteen preset options numbered 0
 * to 12. Equality and hashing use only the byte, so two instances holding the same number are
 * interchangeable. TryFromKeyword parses a keyword string into one of the presets, or returns null
 * when nothing matches.
 */
using System;
using System.Linq;

internal struct PointerEvents : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<PointerEvents>
{
    public const string Name = "pointer-events";
    /// <summary>
    /// Index of the option. A default(PointerEvents) holds 0 and therefore equals Option0.
    /// </summary>
    private readonly byte value;

    private PointerEvents(byte a) => this.value = a;

    public static readonly PointerEvents Option0 = new PointerEvents((byte) 0);
    public static readonly PointerEvents Option1 = new PointerEvents((byte) 1);
    public static readonly PointerEvents Option2 = new PointerEvents((byte) 2);
    public static readonly PointerEvents Option3 = new PointerEvents((byte) 3);
    public static readonly PointerEvents Option4 = new PointerEvents((byte) 4);
    public static readonly PointerEvents Option5 = new PointerEvents((byte) 5);
    public static readonly PointerEvents Option6 = new PointerEvents((byte) 6);
    public static readonly PointerEvents Option7 = new PointerEvents((byte) 7);
    public static readonly PointerEvents Option8 = new PointerEvents((byte) 8);
    public static readonly PointerEvents Option9 = new PointerEvents((byte) 9);
    public static readonly PointerEvents Option10 = new PointerEvents((byte) 10);
    public static readonly PointerEvents Option11 = new PointerEvents((byte) 11);
    public static readonly PointerEvents Option12 = new PointerEvents((byte) 12);

    public bool Equals(PointerEvents a) => (int) this.value == (int) a.value;

    public override bool Equals(object a)
    {
        // A null argument returns false at once, and any object that is not a PointerEvents fails
        // the as-cast and also returns false.
        if (Guard.IsNull(a))
            return false;
        return (object) (a as PointerEvents?) != null && this.Equals((PointerEvents) a);
    }

    public override int GetHashCode() => this.value.GetHashCode();

    public static bool operator ==(PointerEvents a, PointerEvents b) => a.Equals(b);

    public static bool operator !=(PointerEvents a, PointerEvents b) => !a.Equals(b);

    /// <summary>
    /// Compares the argument against ten table keywords in order, case-insensitively with ordinal
    /// rules, and returns Option0 to Option9 for the first match, so Option10 to Option12 are never
    /// produced here. A null or unknown keyword fails every test and yields an empty nullable,
    /// because string.Equals with a null argument returns false.
    /// </summary>
    public static PointerEvents? TryFromKeyword(string a)
    {
        if (StringTable.Lookup(2080163945).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option0);
        if (StringTable.Lookup(2080141810).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option1);
        if (StringTable.Lookup(2080305326).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option2);
        if (StringTable.Lookup(2080305347).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option3);
        if (StringTable.Lookup(2080305361).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option4);
        if (StringTable.Lookup(2080307646).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option5);
        if (StringTable.Lookup(2080305381).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option6);
        if (StringTable.Lookup(2080305399).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option7);
        if (StringTable.Lookup(2080305922).Equals(a, StringComparison.OrdinalIgnoreCase))
            return new PointerEvents?(PointerEvents.Option8);
        // The last keyword maps to Option9, and anything else ends as null.
        return StringTable.Lookup(2080305935).Equals(a, StringComparison.OrdinalIgnoreCase) ? new PointerEvents?(PointerEvents.Option9) : new PointerEvents?();
    }
}
