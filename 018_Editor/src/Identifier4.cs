/*
 * Wraps a non-blank text value that can be replaced later and compares it with other instances
 * ignoring case.
 */
using System;

internal sealed class Identifier4 : IEquatable<Identifier4>
{
    private string text;

    public Identifier4(string text)
    {
        // Rejects whatever StringHelpers.IsBlank reports as blank, so the text is never left unset
        // after construction; SetText repeats the same check.
        if (StringHelpers.IsBlank(text))
        {
            throw new ArgumentException(string.Format("{0} cannot be null or empty string", StringResolver.GetString(-1069046708)), StringResolver.GetString(-1069046673));
        }

        this.text = text;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string text)
    {
        if (StringHelpers.IsBlank(text))
        {
            throw new ArgumentException(string.Format("{0} cannot be null or empty string", StringResolver.GetString(-1069046708)), StringResolver.GetString(-1069046684));
        }

        this.text = text;
    }

    public bool Equals(Identifier4 other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other == null)
        {
            return false;
        }

        // Ordinal case-insensitive comparison, so "Abc" and "ABC" are equal.
        return text.Equals(other.text, StringComparison.OrdinalIgnoreCase);
    }

    public override string ToString()
    {
        return text;
    }
}
