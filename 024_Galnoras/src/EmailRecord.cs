/*
 * Single-value wrapper whose equality and hash come entirely from the wrapped Email value,
 * compared with its type's default comparer. Two wrappers holding equal values therefore count as
 * the same key, and two null values are equal.
 */
using System;
using System.Collections.Generic;

internal sealed class EmailRecord<T>
{
    public T Email { get; }

    public EmailRecord(T Email)
    {
        this.Email = Email;
    }

    public override bool Equals(object obj)
    {
        var other = obj as EmailRecord<T>;
        return other != null && EqualityComparer<T>.Default.Equals(Email, other.Email);
    }

    public override int GetHashCode()
    {
        int hash = -1277662772;
        hash = -1521134295 * hash + EqualityComparer<T>.Default.GetHashCode(Email);
        return hash;
    }
}
