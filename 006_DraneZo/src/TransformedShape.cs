/// <summary>
/// A text item whose metrics come from a code range and the paint's transform.
/// </summary>
[System.Serializable]
internal sealed class TransformedShape : TextItem, System.Runtime.Serialization.ISerializable
{
    /// <summary>
    /// The range is not serialized, so a deserialized instance has a default range and only the
    /// stored index and scales.
    /// </summary>
    [System.NonSerialized]
    private CodeRange range;

    private int index;

    private float scaleX;

    private float scaleY;

    public TransformedShape(CodeRange range, FontReference paint, string text, char delimiter)
        : base(text, delimiter, StringDecoder2.GetString(1581229943))
    {
        this.range = range;
        index = range.GetStart();
        UpdateMetrics(paint);
    }

    private TransformedShape(CodeRange range, string text, char delimiter)
        : base(text, delimiter, StringDecoder2.GetString(1581229943))
    {
        this.range = range;
    }

    public TransformedShape(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context, StringDecoder2.GetString(1581229943))
    {
        index = (int)info.GetValue(StringDecoder2.GetString(1581229828), typeof(int));
        scaleX = (float)info.GetValue(StringDecoder2.GetString(1581229854), typeof(float));
        scaleY = (float)info.GetValue(StringDecoder2.GetString(1581229869), typeof(float));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDescription()
    {
        return StringDecoder2.GetString(1581229943);
    }

    private void UpdateMetrics(FontReference paint)
    {
        // Elements 0 and 3 of the transform matrix are taken as the horizontal and vertical scale.
        scaleX = paint.GetTransform().Elements[0];
        scaleY = paint.GetTransform().Elements[3];
        // Both widths are scaled by scaleX, so scaleX must be set before these calls.
        Advance = paint.GetFontSpec().GetMetrics().GetWidth(range.GetEnd(), scaleX);
        Left = paint.GetFontSpec().GetMetrics().GetWidth(range.GetPriority(), scaleX);
        Top = 0f;
        // Right is derived from the two values above and must be recomputed whenever either
        // changes.
        Right = Advance + Left;
        // The box height is the vertical scale itself, with Top fixed at 0.
        Bottom = scaleY;
    }

    /// <summary>
    /// Re-targets an existing item instead of allocating a new one; index and metrics are refreshed
    /// together.
    /// </summary>
    public void Reset(CodeRange range, FontReference paint)
    {
        this.range = range;
        index = range.GetStart();
        UpdateMetrics(paint);
    }

    public CodeRange Source()
    {
        return range;
    }

    public int GetIndex()
    {
        return index;
    }

    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(StringDecoder2.GetString(1581229828), index, typeof(int));
        info.AddValue(StringDecoder2.GetString(1581229854), scaleX, typeof(float));
        info.AddValue(StringDecoder2.GetString(1581229869), scaleY, typeof(float));
    }

    public override int GetHashCode()
    {
        // A constant hash keeps hashing consistent with the inherited Equals, at the cost of
        // hash-based collections.
        return 0;
    }

    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override object Clone()
    {
        // The private constructor skips metric calculation; index and scales are copied here and the
        // remaining state is copied by CopyStateTo.
        TransformedShape copy = new TransformedShape(range, Text, Delimiter);
        copy.index = index;
        copy.scaleX = scaleX;
        copy.scaleY = scaleY;
        CopyStateTo(copy);
        return copy;
    }
}
