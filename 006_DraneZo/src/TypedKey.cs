/*
 * Wraps a string value together with an error category. A TypedKey equals a plain string with the
 * same text, or another TypedKey whose text and category both match.
 */
using System;

internal sealed class TypedKey : ValueHolder9<string>
{
    private readonly ErrorCategory category;

    public TypedKey()
        : base(string.Empty)
    {
        category = ErrorCategory.None;
    }

    public TypedKey(string value, ErrorCategory category) : base(value)
    {
        // A null or empty value forces ErrorCategory.None, whatever category was passed in.
        this.category = string.IsNullOrEmpty(value) ? ErrorCategory.None : category;
    }

    public override TypedKey GetPages()
    {
        return this;
    }

    public override ErrorCategory GetReader()
    {
        return this.category;
    }

    public static implicit operator string(TypedKey key)
    {
        return key.GetValue();
    }

    public bool MatchesText(string text)
    {
        return this.GetValue().Equals(text);
    }

    public bool MatchesKey(TypedKey other)
    {
        if (other == null)
        {
            return false;
        }
        if (this == other)
        {
            return true;
        }
        if (this.GetValue().Equals(other.GetValue()))
        {
            return this.category.Equals(other.category);
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        // Strings compare by text only, so the category is ignored. Any other non-TypedKey object
        // becomes null and gives false.
        string text = obj as string;
        if (text != null)
        {
            return this.MatchesText(text);
        }

        return this.MatchesKey(obj as TypedKey);
    }

    public override int GetHashCode()
    {
        // Hashing is left entirely to the base.
        return base.GetHashCode();
    }
}
