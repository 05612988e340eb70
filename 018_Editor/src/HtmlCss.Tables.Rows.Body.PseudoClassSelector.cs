/*
 * Models the eight structural pseudo-classes as shared instances selected by a private kind enum.
 * The constructor is private, so the eight static fields are the only instances. GetIdentifier
 * maps each kind to its name, and Parse maps a name back to the matching instance using the same
 * resolver keys in the same order. Equality and hashing depend on kind alone, and the operators
 * accept null on either side.
 */
using System;
using System.ComponentModel;
using System.Text;


/// <summary>
/// Represents the structural pseudo-class of the CSS selectors.
/// </summary>
/// <remarks>
/// Structural pseudo-classes are: :root, :empty, :first-child,
/// :last-child, :only-child, :first-of-type, :last-of-type and
/// :only-of-type.
/// </remarks>
internal sealed class PseudoClassSelector : IdentifierBase, IEquatable<PseudoClassSelector>
{
    /// <summary>
    /// The member order fixes the numeric value of each kind, which GetHashCode returns directly,
    /// from 0 for Root to 7 for OnlyOfType.
    /// </summary>
    private enum PseudoClassKind : byte
    {
        Root,
        Empty,
        FirstChild,
        LastChild,
        OnlyChild,
        FirstOfType,
        LastOfType,
        OnlyOfType
    }

    /// <summary>
    /// The only state; equality, hashing and the identifier all come from it.
    /// </summary>
    private readonly PseudoClassSelector.PseudoClassKind kind;

    /// <summary>
    /// The structural pseudo-class constructor.
    /// </summary>
    /// <param name="kind">The kind of the pseudo-class.
    /// </param>
    private PseudoClassSelector(PseudoClassSelector.PseudoClassKind kind)
    {
        this.kind = kind;
    }

    /// <summary>
    /// The :root structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector Root2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.Root);

    /// <summary>
    /// The :empty structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector Empty2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.Empty);

    /// <summary>
    /// The :first-child structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector FirstChild2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.FirstChild);

    /// <summary>
    /// The :last-child structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector LastChild2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.LastChild);

    /// <summary>
    /// The :only-child structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector OnlyChild2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.OnlyChild);

    /// <summary>
    /// The :first-of-type structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector FirstOfType2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.FirstOfType);

    /// <summary>
    /// The :last-of-type structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector LastOfType2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.LastOfType);

    /// <summary>
    /// The :only-of-type structural pseudo-class.
    /// </summary>
    public static readonly PseudoClassSelector OnlyOfType2 = new PseudoClassSelector(PseudoClassSelector.PseudoClassKind.OnlyOfType);

    /// <summary>
    /// Each case's resolver key must stay paired with the same key in Parse, or a name returned
    /// here will no longer parse back to the same instance.
    /// </summary>
    public override string GetIdentifier()
    {
        switch (this.kind)
        {
            case PseudoClassSelector.PseudoClassKind.Root:
                return StringResolver.GetString(-1069119181);
            case PseudoClassSelector.PseudoClassKind.Empty:
                return StringResolver.GetString(-1069061319);
            case PseudoClassSelector.PseudoClassKind.FirstChild:
                return StringResolver.GetString(-1069119288);
            case PseudoClassSelector.PseudoClassKind.LastChild:
                return StringResolver.GetString(-1069119266);
            case PseudoClassSelector.PseudoClassKind.OnlyChild:
                return StringResolver.GetString(-1069119251);
            case PseudoClassSelector.PseudoClassKind.FirstOfType:
                return StringResolver.GetString(-1069119236);
            case PseudoClassSelector.PseudoClassKind.LastOfType:
                return StringResolver.GetString(-1069119360);
            case PseudoClassSelector.PseudoClassKind.OnlyOfType:
                return StringResolver.GetString(-1069119339);
            // Reached only if kind holds a value outside the eight members, which the private
            // constructor and the static fields do not produce.
            default:
                throw new InvalidEnumArgumentException(StringResolver.GetString(-1069049665), (int)this.kind, ((object)this.kind).GetType());
        }
    }

    public bool Equals(PseudoClassSelector other)
    {
        return AreEqual(this, other);
    }

    /// <summary>
    /// Null gives false and the same reference gives true before the type test; any other
    /// PseudoClassSelector is compared by kind.
    /// </summary>
    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == other)
        {
            return true;
        }
        return other is PseudoClassSelector && this.Equals((PseudoClassSelector)other);
    }

    /// <summary>
    /// Routes through AreEqual, so comparing a selector with null does not throw.
    /// </summary>
    public static bool operator ==(PseudoClassSelector left, PseudoClassSelector right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(PseudoClassSelector left, PseudoClassSelector right)
    {
        return !AreEqual(left, right);
    }

    /// <summary>
    /// Consistent with equality because both use only kind; for example, LastChild hashes to 3.
    /// </summary>
    public override int GetHashCode()
    {
        return (int)this.kind;
    }

    /// <summary>
    /// Two nulls are caught by the reference test and give true, and exactly one null gives false;
    /// otherwise the kinds are compared.
    /// </summary>
    private static bool AreEqual(PseudoClassSelector left, PseudoClassSelector right)
    {
        if ((object)left == (object)right)
        {
            return true;
        }
        if ((object)right == null || (object)left == null)
        {
            return false;
        }
        return left.kind == right.kind;
    }

    /// <summary>
    /// Uses StringComparison.Ordinal, so matching is case-sensitive and does not depend on culture.
    /// A name that matches none of the eight returns null instead of throwing, so callers must test
    /// the result.
    /// </summary>
    public static PseudoClassSelector Parse(string name)
    {
        // Returns the shared static instance, so a parsed selector is the same object as the field
        // and reference comparison also holds.
        if (string.Equals(StringResolver.GetString(-1069119181), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.Root2;
        }
        if (string.Equals(StringResolver.GetString(-1069061319), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.Empty2;
        }
        if (string.Equals(StringResolver.GetString(-1069119288), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.FirstChild2;
        }
        if (string.Equals(StringResolver.GetString(-1069119266), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.LastChild2;
        }
        if (string.Equals(StringResolver.GetString(-1069119251), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.OnlyChild2;
        }
        if (string.Equals(StringResolver.GetString(-1069119236), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.FirstOfType2;
        }
        if (string.Equals(StringResolver.GetString(-1069119360), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.LastOfType2;
        }
        if (string.Equals(StringResolver.GetString(-1069119339), name, StringComparison.Ordinal))
        {
            return PseudoClassSelector.OnlyOfType2;
        }
        return null;
    }
}
