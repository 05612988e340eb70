/*
 * Wraps a string as a key whose ToString returns that text and whose equality is decided by
 * ValueComparer.
 */
using System;

internal sealed class TextKey : IEquatableValue, EntryRecord, IEquatable<EntryRecord>
{
    private readonly String text;

    public TextKey(String value)
    {
        text = value;
    }

    public override String ToString()
    {
        return text;
    }

    public bool Equals(EntryRecord other)
    {
        // A new comparer is created on each call, so the result depends only on ValueComparer's
        // rules for this pair.
        return new ValueComparer().Equals(this, other);
    }
}
