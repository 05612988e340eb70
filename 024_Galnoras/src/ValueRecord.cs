/*
 * Single-value wrapper around a value exposed as fields, with equality and hash taken only from
 * that value under its type's default comparer; null is allowed and equals null.
 */
using System;
using System.Collections.Generic;

internal sealed class ValueRecord<T>
{
    public T fields { get;}

    public ValueRecord(T fields)
    {
        this.fields = fields;
    }

    public override bool Equals(object obj)
    {
        var other = obj as ValueRecord<T>;
        return other != null && EqualityComparer<T>.Default.Equals(fields, other.fields);
    }

    public override int GetHashCode()
    {
        int hash = 138802980;
        hash = -1521134295 * hash + EqualityComparer<T>.Default.GetHashCode(fields);
        return hash;
    }
}
