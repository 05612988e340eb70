/*
 * Wraps a string name where null means unset, and empty or whitespace text is rejected with an
 * ArgumentException. Equality is an ordinal string comparison, so two unset identifiers are equal
 * and both hash to 0. The implicit bool conversion lets callers test whether a name is set.
 */
using System;
using System.Linq;

internal partial struct Identifier : IEquatable<Identifier>
{
    private readonly string value;

    public Identifier(string a)
    {
        if (a == null)
            this.value = (string) null;
        else if (string.IsNullOrWhiteSpace(a))
        {
            throw new ArgumentException(StringTable.Lookup(2080299975), StringTable.Lookup(2080300016));
        }
        else
        {
            this.value = a;
        }
    }

    public static readonly Identifier Unset = new Identifier((string) null);

    /// <summary>
    /// Falls back to a fixed table string when GetText yields null.
    /// </summary>
    public override string ToString() => this.GetText() ?? StringTable.Lookup(2080300031);

    public bool Equals(Identifier a) => string.Equals(this.value, a.value);

    public override bool Equals(object a) => (object) (a as Identifier?) != null && this.Equals((Identifier) a);

    public override int GetHashCode() => this.value == null ? 0 : this.value.GetHashCode();

    public static bool operator ==(Identifier a, Identifier b) => a.Equals(b);

    public static bool operator !=(Identifier a, Identifier b) => !a.Equals(b);

    public static implicit operator bool(Identifier a) => a.IsSet();
}
