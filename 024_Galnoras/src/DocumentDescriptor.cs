/*
 * Immutable holder for a document, its formats and a path, with equality and hashing over all
 * three components. Two descriptors with equal components therefore act as the same key in hashed
 * collections, and any component may be null.
 */
using System;
using System.Collections.Generic;

internal sealed class DocumentDescriptor<T0, T1, T2>
{
    public T0 Document { get; }
    public T1 Formats { get; }
    public T2 Path { get; }

    public DocumentDescriptor(T0 document, T1 formats, T2 path)
    {
        Document = document;
        Formats = formats;
        Path = path;
    }

    public override bool Equals(object obj)
    {
        // The as-cast yields null for null or for any other type, including a descriptor with
        // different type arguments, so those compare unequal.
        var other = obj as DocumentDescriptor<T0, T1, T2>;
        return other != null
            && EqualityComparer<T0>.Default.Equals(Document, other.Document)
            && EqualityComparer<T1>.Default.Equals(Formats, other.Formats)
            && EqualityComparer<T2>.Default.Equals(Path, other.Path);
    }

    public override int GetHashCode()
    {
        int hash = 803548016;
        hash = -1521134295 * hash + EqualityComparer<T0>.Default.GetHashCode(Document);
        hash = -1521134295 * hash + EqualityComparer<T1>.Default.GetHashCode(Formats);
        hash = -1521134295 * hash + EqualityComparer<T2>.Default.GetHashCode(Path);
        return hash;
    }
}
