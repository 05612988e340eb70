/*
 * Holds four small classes. One is an inline scanner that consumes a run of one marker character
 * and either lengthens the preceding node or appends a new one. The others are a writer whose
 * overrides do nothing, a size directive parsed from an argument and applied as a shadow Y scale,
 * and an operation that pops one operand.
 */
using System.Linq;

internal sealed class EmphasisParser : RenderNode
{
    public override bool IsNewLine(ParseContext2 a)
    {
        TextCursor cursor = a.__n74b1fb1dc4916e6590343cda();
        // Reports true when CharClass.halh rejects the peeked character.
        return !CharClass.halh(cursor.PeekChar());
    }
    public override StatusKey ScanNewLine(ParseContext2 a)
    {
        TextCursor cursor = a.__n74b1fb1dc4916e6590343cda();
        int start = cursor.GetPosition();
        IndexRange range;
        char marker;
        // '*', '_' and '~' are read as a run of that same character, so "**" gives a length of 2.
        // Any other character is taken alone.
        if (((marker = cursor.PeekChar()) != '*') && (marker != '_') && (marker != '~'))
        {
            range = ReaderExtensions.ReadOne(cursor);
        }
        else
        {
            range = ReaderExtensions.ReadWhileAny(cursor, new char[] { marker });
        }

        // When the last child is an AdvanceOperator ending exactly at start, the run is contiguous
        // and is extended. For example, a node ending at 5 with "**" scanned from 5 advances by 2.
        if (Enumerable.LastOrDefault<RenderProcessorBase>(((ILinkedStyleSet)a).GetChildren()) is AdvanceOperator last
            && last.GetSettings().GetEnd() == start)
        {
            last.Advance(range.GetLength());
        }
        else
        {
            a.__n72e6ed4ee229fc2652542484((RenderProcessorBase)a.__n39d70d282e2ae6bfd5bfe4bc().fvqc(a.GetSource(), range));
        }

        return StatusKey.fpur;
    }
}
internal sealed class NoOpWriter : ModelBase
{
    private string[] names = new string[]
    {
        StringDecoder2.GetString(1580722351),
        StringDecoder2.GetString(1580657640),
        StringDecoder2.GetString(1580722336)
    };

    public NoOpWriter(string text, ReportElement element)
    {
        eqwd = text;
        target = element;
        isActive = false;
    }
    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
internal sealed class SizeDirective : NumberFormatterBase
{
    private float size = -1f;
    public SizeDirective()
    {
        
    }
    public override string GetKey() => StringDecoder2.GetString(1581198062);
    public float GetSize() => size;
    public void SetSize(float value)
    {
        size = value;
    }
    public override int __nffe9dc188f2578eaab895e81(string argument)
    {
        // Drops the first two characters and the last one, so an 8-character argument keeps
        // indices 2 to 6. Arguments shorter than 4 characters leave nothing to parse and throw.
        size = float.Parse(argument.Substring(2, argument.Length - 1 - 2), NumberFormatterBase.bbsu);
        return 0;
    }
    public override void Accept(IGraphicsContext3 render)
    {
        // Size stays at -1 until it is parsed or set, and in that case the render is left
        // unchanged.
        if (size > -1f)
        {
            render.GetShadow().SetScaleY(PageGeometry.DivideByTen(size));
        }
    }
    public override string ToString()
    {
        string value = size.ToString(NumberFormatterBase.FourDigitFormat);
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581198048).Replace(StringDecoder2.GetString(1580711850), value));
    }
}
internal sealed class StackCleaner : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        stack.Pop();
    }
}
