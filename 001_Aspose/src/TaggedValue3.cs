/*
 * Wraps one WritableContent with an integer tag code and encodes it as a TaggedObject. TryUnwrap
 * converts other values into this form by reading a CellRangeExpression and choosing the content
 * type from its column value.
 */
using System;
using System.Text;

internal sealed class TaggedValue3 : WritableContent, IAsn1Choice
{
    private readonly int tagCode;

    private readonly WritableContent content;

    /// <summary>
    /// The single-argument form uses tag 0.
    /// </summary>
    public TaggedValue3(ElementCollection3 elements) : this(0, elements)
    {
    }

    public TaggedValue3(int tagCode, WritableContent content)
    {
        this.tagCode = tagCode;
        this.content = content;
    }

    /// <summary>
    /// A null value throws ArgumentNullException, and an existing TaggedValue3 is returned
    /// unchanged. Otherwise the method returns null when the value is not an expression or when its
    /// content cannot be resolved.
    /// </summary>
    public static TaggedValue3 TryUnwrap(WritableContent value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("obj");
        }
        TaggedValue3 tagged = value as TaggedValue3;
        if (tagged != null)
        {
            return tagged;
        }
        CellRangeExpression expression = CellRangeExpression.FromSourceStrict(value);
        if (expression != null)
        {
            WritableContent resolved = TaggedValue3.ResolveContent(expression);
            if (resolved != null)
            {
                // The expression's Columns() value becomes the new tag code.
                return new TaggedValue3(expression.Columns(), resolved);
            }
        }
        return null;
    }

    private static WritableContent ResolveContent(CellRangeExpression expression)
    {
        // Only expressions for which IsAllRows() holds can resolve, and only with a column value
        // of 0 (strict ElementCollection3) or 1 (lenient Chain). Every other case gives null.
        if (expression.IsAllRows())
        {
            switch (expression.Columns())
            {
                case 0:
                    return ElementCollection3.FromSourceStrict(expression, false);
                case 1:
                    return Chain.FromStreamLenient(expression, false);
            }
        }
        return null;
    }

    public int GetCode()
    {
        return this.tagCode;
    }

    public WritableContent GetInner()
    {
        return this.content;
    }

    /// <summary>
    /// Returns the same tag code as GetCode.
    /// </summary>
    public int GetKind()
    {
        return this.tagCode;
    }

    public override BinaryObject Open()
    {
        // The false flag is passed along with the stored tag and content unchanged.
        return new TaggedObject(false, this.tagCode, this.content);
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder("TaggedBlob");
        stringBuilder.AppendLine();
        // Tag 0 and any other tag differ only in the label. content.ToString() is called either
        // way, so null content throws here.
        if (this.tagCode == 0)
        {
            this.AppendField(stringBuilder, "ExplicitlyTagged(Primitive)", this.content.ToString());
        }
        else
        {
            this.AppendField(stringBuilder, "ImplicitPrimitive", this.content.ToString());
        }
        stringBuilder.AppendLine("}");
        return stringBuilder.ToString();
    }

    private void AppendField(StringBuilder builder, string label, string value)
    {
        // Labels get one three-space indent and values get two.
        string indent = "   ";
        builder.Append(indent);
        builder.Append(label);
        builder.AppendLine(":");
        builder.Append(indent);
        builder.Append(indent);
        builder.Append(value);
        builder.AppendLine();
    }
}
