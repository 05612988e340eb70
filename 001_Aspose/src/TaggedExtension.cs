/*
 * An Asn1Tag subclass whose GetInstance turns general WritableContent into a TaggedExtension.
 */
using System;

internal sealed class TaggedExtension : Asn1Tag
{
    [Obsolete("Use 'GetInstance' from tagged object instead")]
    public TaggedExtension(int tagNumber, BinaryObject content)
        : base(tagNumber, (WritableContent)(object)content)
    {
    }

    private TaggedExtension(int tagNumber, WritableContent content)
        : base(tagNumber, content)
    {
    }

    public TaggedExtension(BoundRangeWrapper wrapper)
        : base(wrapper)
    {
    }

    /// <summary>
    /// Tries in order: the content itself if already a TaggedExtension, then a wrapper from
    /// BoundRangeWrapper.GetSource. Next comes a CellRangeExpression that is all rows and a single
    /// value, built from its Columns() and source. Otherwise it returns null, and null content
    /// throws ArgumentNullException.
    /// </summary>
    public new static TaggedExtension GetInstance(WritableContent content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301975680));
        }
        TaggedExtension extension = content as TaggedExtension;
        if (extension != null)
        {
            return extension;
        }
        BoundRangeWrapper wrapper = BoundRangeWrapper.GetSource(content);
        if (wrapper != null)
        {
            return new TaggedExtension(wrapper);
        }
        CellRangeExpression expression = CellRangeExpression.FromSourceStrict(content);
        if (expression != null && expression.IsAllRows() && expression.IsSingleValue())
        {
            return new TaggedExtension(expression.Columns(), expression.GetSource());
        }
        return null;
    }
}
