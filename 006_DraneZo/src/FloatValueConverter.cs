using System;
using System.Linq;

/// <summary>Represents an attribute value that is a float number.</summary>
internal sealed class FloatValueConverter : SourceResolver<float>
{
    /// <summary>
    /// Creates the attribute value result for the given attribute.
    /// </summary>
    public override ValueHolder25<float> CreateBuilder(DocumentSession2 session)
    {
        DocumentSession2 documentSession = session;
        return (ValueHolder25<float>)new ScaledValue2(documentSession);
    }

    /// <summary>
    /// Retrieves the parsed float value from the specified attribute.
    /// </summary>
    public override float Resolve(DocumentSession2 session, string text) => this.ParseValueWithIndex(session, text, 1);

    /// <summary>
    /// Retrieves the parsed float value from the specified attribute.
    /// </summary>
    public float ParseValueWithIndex(DocumentSession2 session, string text, int index) => this.ParsePathValueWithIndex(session, SourceResolver<float>.CreateSource(text), index);

    /// <summary>
    /// Retrieves the parsed float value from the specified attribute.
    /// </summary>
    public override float Resolve(DocumentSession2 session, GrammarParser2 parser) => this.ParsePathValueWithIndex(session, parser, 1);

    /// <summary>
    /// Retrieves the parsed float value from the specified attribute.
    /// </summary>
    public float ParsePathValueWithIndex(DocumentSession2 session, GrammarParser2 parser, int index)
    {
        WrapperNode2 record = parser.GetControlRecord();
        // A parser with no control record is an error.
        if (record == null)
            ThrowHelper.ThrowError12();
        ScaledValue2 result = (ScaledValue2)this.CreateBuilder(session);
        NodeResolver resolver = NodeResolver.Create(record);
        do
        {
            // The token kind picks the action; any kind not listed raises an error.
            switch (resolver.Current().ChildCount())
            {
                case 15:
                    // The first character of this token is dropped before the rest is parsed as a
                    // long scale.
                    result.Scale(long.Parse(resolver.Current().TextValue().Substring(1), (IFormatProvider)Resources2.Culture));
                    break;
                case 17:
                    // Numbers are parsed with the library culture, not the thread culture, so the
                    // decimal separator stays fixed.
                    result.SetValue(float.Parse(resolver.Current().TextValue(), (IFormatProvider)Resources2.Culture));
                    break;
                case 24:
                    result.SetValue((float)long.Parse(resolver.Current().TextValue(), (IFormatProvider)Resources2.Culture));
                    break;
                // This token is rejected when index is 1, so a plain Resolve call cannot produce a
                // fraction.
                case 39:
                    if (index == 1)
                        ThrowHelper.ThrowError12();
                    result.ToFraction();
                    break;
                default:
                    ThrowHelper.ThrowError12();
                    break;
            }
        }
        while (resolver.MoveNext());
        return result.GetValue();
    }
}
