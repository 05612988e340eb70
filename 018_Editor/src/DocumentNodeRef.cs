/*
 * Wraps a required NonEmptyString. All three Equals overloads end in AreEqual, and the as casts
 * turn an argument of another type into null.
 */
using System;
using GalnoRas.Editor;

internal sealed partial class DocumentNodeRef : ReferenceBase, System.IEquatable<DocumentNodeRef>
{
    private NonEmptyString value;

    internal DocumentNodeRef(NonEmptyString value)
    {
        if (value == null) { throw new System.ArgumentNullException(StringTable.Lookup(2080193483)); }
        this.value = value;
    }

    public bool Equals(DocumentNodeRef other) { return AreEqual(this, other); }
    public override bool Equals(ReferenceValueBase other) { return AreEqual(this, other as DocumentNodeRef); }
    public override bool Equals(object obj) { return AreEqual(this, obj as DocumentNodeRef); }
}
