/*
 * Represents the four selector combinators as a value type that wraps one byte. ToName turns that
 * byte into a name and ToSymbol into a single character. Equality and hashing look only at the
 * byte.
 */
using System;

internal struct Combinator : IEquatable<Combinator>
{
    private readonly byte type;

    private Combinator(byte type)
    {
        this.type = type;
    }

    /// <summary>
    /// default(Combinator) also holds byte 0, so it compares equal to Descendant.
    /// </summary>
    public static readonly Combinator Descendant = new Combinator(0);

    public static readonly Combinator Child = new Combinator(1);

    public static readonly Combinator AdjacentSibling = new Combinator(2);

    public static readonly Combinator GeneralSibling = new Combinator(3);

    public string ToName()
    {
        switch (this.type)
        {
            case 0:
                return "descendant";
            case 1:
                return "child";
            case 2:
                return "direct-sibling";
            case 3:
                return "sibling";
            default:
                throw new InvalidOperationException(string.Format("Unknown enum value: {0}", this.type));
        }
    }

    /// <summary>
    /// Descendant maps to a space, which is how a descendant combinator is written between two
    /// selectors.
    /// </summary>
    public char ToSymbol()
    {
        switch (this.type)
        {
            case 0:
                return ' ';
            case 1:
                return '>';
            case 2:
                return '+';
            case 3:
                return '~';
            default:
                throw new InvalidOperationException(string.Format("Unknown enum value: {0}", this.type));
        }
    }

    public bool Equals(Combinator other)
    {
        return this.type == other.type;
    }

    public override bool Equals(object obj)
    {
        // A boxed Combinator is unboxed and compared by its byte; any other object, null included,
        // gives false.
        if (obj is Combinator)
            return ((Combinator)obj).Equals(this);

        return false;
    }

    public override int GetHashCode()
    {
        return this.type.GetHashCode();
    }
}
