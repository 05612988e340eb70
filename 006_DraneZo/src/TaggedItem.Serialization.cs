/*
 * Extends a glyph shape with a PathBuilder value and carries it through serialization, equality,
 * hashing, cloning and text output, reading and writing it under the same looked-up key.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed partial class TaggedItem : GlyphShape, ISerializable
{
    private PathBuilder extraData;

    public TaggedItem(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        extraData = (PathBuilder)info.GetValue(StringTable5.Lookup(-844994159), typeof(PathBuilder));
    }

    public override bool IsVisible()
    {
        return icon != null;
    }

    public PathBuilder GetExtraData()
    {
        return extraData;
    }

    public void SetExtraData(PathBuilder value)
    {
        extraData = value;
    }

    public override int GetHashCode()
    {
        // A null extra value contributes 0, which leaves the base hash unchanged.
        return base.GetHashCode() ^ (extraData != null ? extraData.GetHashCode() : 0);
    }

    public override bool Equals(object obj)
    {
        if (!base.Equals(obj))
        {
            return false;
        }
        TaggedItem other = obj as TaggedItem;
        if (other == null)
        {
            return false;
        }
        // object.Equals counts two nulls as equal and otherwise calls PathBuilder's Equals.
        return object.Equals(extraData, other.extraData);
    }

    public override object Clone()
    {
        TaggedItem copy = new TaggedItem(Text, Delimiter, label);
        CopyStateTo(copy);
        // The clone shares the same PathBuilder reference.
        copy.extraData = extraData;
        return copy;
    }

    public override string ToString()
    {
        // The extra data is appended through a looked-up format string.
        return base.ToString() + string.Format(StringTable5.Lookup(-845022491), extraData);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(StringTable5.Lookup(-844994159), extraData, typeof(PathBuilder));
    }
}
