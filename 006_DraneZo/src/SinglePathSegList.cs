/*
 * Holds one CSS value, stored as CssValue2.Clone of the constructor argument and marked
 * slash-separated. Values returns it in a new one-element ReadOnlyItems on each read. CSSText
 * writes the separator string, a slash, the separator again, then the value's own text.
 */
using System.IO;

internal sealed class SinglePathSegList : OperatorHolderBase
{
    private CssValue2 segment;

    public SinglePathSegList(CssValue2 value)
        : base(CssRuleKind.SlashSeparated)
    {
        SetSegment(CssValue2.Clone(value));
    }

    internal CssValue2 GetSegment()
    {
        return segment;
    }

    private void SetSegment(CssValue2 value)
    {
        segment = value;
    }

    public override ReadOnlyItems Values
    {
        get
        {
            CssValue2[] array = new CssValue2[1];
            array[0] = GetSegment();
            return new ReadOnlyItems(array);
        }
    }

    public override string CSSText
    {
        get
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                stringWriter.Write(StringDecoder2.GetString(1580706615));
                stringWriter.Write('/');
                stringWriter.Write(StringDecoder2.GetString(1580706615));
                stringWriter.Write(GetSegment().CSSText);
                return stringWriter.GetStringBuilder().ToString();
            }
        }
    }
}
