/// <summary>
/// Base for values that equal a SymbolKey argument by raw value or a LabelValue2 argument by text,
/// with subclasses supplying the key or the identifier.
/// </summary>
internal abstract class GlyphInfo
{
    public abstract override string ToString();

    public abstract override int GetHashCode();

    public static bool operator ==(GlyphInfo left, object right)
    {
        if (left is null)
        {
            // A null left side equals only a null right side; since right is typed object, this is
            // a reference check.
            return right == null;
        }
        return left.Equals(right);
    }

    public static bool operator !=(GlyphInfo left, object right)
    {
        if (left is null)
        {
            return right != null;
        }
        return !left.Equals(right);
    }

    public override bool Equals(object obj)
    {
        SymbolKey key = GetKeyObject();
        SymbolKey otherKey = obj as SymbolKey;
        // The key is tried first, so a SymbolKey argument with a different raw value returns false
        // without ever reaching the identifier.
        if (!(otherKey is null) && !(key is null))
        {
            return key.GetRawValue() == otherKey.GetRawValue();
        }

        LabelValue2 identifier = GetIdentifier();
        LabelValue2 otherIdentifier = obj as LabelValue2;
        if (!(identifier is null) && !(otherIdentifier is null))
        {
            return identifier.GetText() == otherIdentifier.GetText();
        }
        // With both getters left at their null defaults, nothing compares equal.
        return false;
    }

    public virtual SymbolKey GetKeyObject()
    {
        return null;
    }

    public virtual LabelValue2 GetIdentifier()
    {
        return null;
    }
}
