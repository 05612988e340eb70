/// <summary>
/// An Asn1Tag subtype whose FromTaggedObject converts a WritableContent by trying each form in
/// turn. It throws on null and returns the object itself if it is already this type. Otherwise it
/// wraps a BoundRangeWrapper source, or builds an instance from a parsed cell range expression.
/// </summary>
internal sealed class TaggedSequence3 : Asn1Tag
{
    [System.Obsolete("Use constructor from Asn1TaggedObject instead")]
    public TaggedSequence3(int tagNo, WritableContent obj) : base(tagNo, obj)
    {
    }

    public TaggedSequence3(BoundRangeWrapper collection) : base(collection)
    {
    }

    public static TaggedSequence3 FromTaggedObject(WritableContent obj)
    {
        if (obj == null)
        {
            throw new System.ArgumentNullException("obj");
        }
        if (obj is TaggedSequence3 result)
        {
            return result;
        }
        BoundRangeWrapper wrapper = BoundRangeWrapper.GetSource(obj);
        if (wrapper != null)
        {
            return new TaggedSequence3(wrapper);
        }
        CellRangeExpression expression = CellRangeExpression.ParseObject(obj);
        // Both IsAllRows and IsSingleValue must hold; otherwise the method returns null rather
        // than throwing.
        if (expression != null && expression.IsAllRows() && expression.IsSingleValue())
        {
            return new TaggedSequence3(expression.Columns(), expression.GetSource());
        }
        return null;
    }
}
