/*
 * Four positions stored as a byte, from Start 0 to Stretch 3. Typed equality compares the byte,
 * while equality against any EntryRecord goes through ValueComparer.
 */
using System;

internal readonly partial struct PositionValue : EntryRecord, IEquatable<EntryRecord>, IEquatable<PositionValue>
{
    readonly byte kind;

    PositionValue(byte imageMimicType)
    {
        kind = imageMimicType;
    }

    public static readonly PositionValue Start = new PositionValue(0);
    public static readonly PositionValue Center = new PositionValue(1);
    public static readonly PositionValue End = new PositionValue(2);
    public static readonly PositionValue Stretch = new PositionValue(3);

    public bool Equals(PositionValue other)
    {
        return kind == other.kind;
    }

    public override string ToString()
    {
        // The text form is FolderName.exn followed by the result of Extension().
        return FolderName.exn + Extension();
    }

    public bool Equals(EntryRecord other)
    {
        return new ValueComparer().Equals(this, other);
    }
}
