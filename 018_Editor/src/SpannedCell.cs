/*
 * Base for cell elements that carry a row span and a column span, both stored as ushort and
 * defaulting to 1. The setters check ranges and throw. ReadAttributes parses leniently and keeps
 * only spans greater than 1. WriteAttributes writes a span only when it is above 1. Both span
 * names are excluded when other attributes are copied, so the fields alone decide them. Children
 * must be flow content.
 */
using System;
using System.Globalization;

internal abstract class SpannedCell : Element3
{
    private static readonly string[] SpanAttributes = new string[]
    {
        StringResolver.bsm(-1069094065),
        StringResolver.bsm(-1069094055)
    };

    private ushort rowSpan;
    private ushort columnSpan;

    protected SpannedCell()
    {
        rowSpan = 1;
        columnSpan = 1;
    }

    public int GetRowSpan()
    {
        return rowSpan;
    }

    /// <summary>
    /// Accepts 1 through 65534; e.g. 0 or 65535 throws, and every accepted value fits the ushort
    /// field.
    /// </summary>
    public void SetRowSpan(int value)
    {
        if (value < 1 || value >= 65535)
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069094037));
        rowSpan = (ushort)value;
    }

    public int GetColumnSpan()
    {
        return columnSpan;
    }

    /// <summary>
    /// Column span has a tighter range than row span: 1 through 1000.
    /// </summary>
    public void SetColumnSpan(int value)
    {
        if (value < 1 || value > 1000)
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069094048));
        columnSpan = (ushort)value;
    }

    public bool HasRowSpan()
    {
        return rowSpan > 1;
    }

    public bool HasColumnSpan()
    {
        return columnSpan > 1;
    }

    public override ElementCategory GetCategory()
    {
        return ElementCategory.None;
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
            throw new ArgumentNullException(StringResolver.bsm(-1069094019));

        HtmlNode node = (HtmlNode)(object)child;
        // Same Flow-bit check as CiteElement, but the message uses a fixed resolved name for this
        // element instead of its tag.
        if ((node.GetCategory() & ElementCategory.Flow) != ElementCategory.Flow)
        {
            throw new ArgumentException(
                string.Format(StringResolver.bsm(-1069104717), new object[]
                {
                    StringResolver.bsm(-1069103964),
                    StringResolver.bsm(-1069094134),
                    node.GetTagName().ToUpperInvariant(),
                    node.GetCategory()
                }),
                StringResolver.bsm(-1069094143));
        }
    }

    /// <summary>
    /// Spans of 1 are left out; e.g. rowSpan 3 writes "3" and columnSpan 1 writes nothing.
    /// </summary>
    protected internal override void WriteAttributes(ISerializationOptions options)
    {
        if (HasRowSpan())
            Attributes.SetAttribute(StringResolver.bsm(-1069094065), rowSpan.ToString());
        if (HasColumnSpan())
            Attributes.SetAttribute(StringResolver.bsm(-1069094055), columnSpan.ToString());
    }

    protected static void ReadAttributes(SpannedCell cell, AttributeCollection attributes)
    {
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
            return;

        string rowValue = attributes.GetAttributeValue(StringResolver.bsm(-1069094065));
        ushort rows;
        // A blank, non-numeric or negative value, a value above 65535, or 0 or 1 all keep the
        // default; "4" sets 4. Values go straight into the fields, so the setter ranges are not
        // applied here.
        if (!StringHelpers.IsBlank(rowValue)
            && ushort.TryParse(rowValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out rows)
            && rows > 1)
        {
            cell.rowSpan = rows;
        }

        string columnValue = attributes.GetAttributeValue(StringResolver.bsm(-1069094055));
        ushort columns;
        if (!StringHelpers.IsBlank(columnValue)
            && ushort.TryParse(columnValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out columns)
            && columns > 1)
        {
            cell.columnSpan = columns;
        }

        AttributeCollection.CopyAttributesExcept(attributes, cell.GetAttributes(), SpanAttributes);
    }
}
