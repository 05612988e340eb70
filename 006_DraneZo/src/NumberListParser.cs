using System.Collections.Generic;

/// <summary>
/// Reads a list of numbers from a parsed node.
/// </summary>
internal sealed class NumberListParser : SourceResolver<List<SvgNumber>>
{
    private const int ExponentToken = 15;
    private const int RealToken = 17;
    private const int IntegerToken = 24;

    public override ValueHolder25<List<SvgNumber>> CreateBuilder(DocumentSession2 session)
    {
        return new ScaledValueSeries(session);
    }

    /// <summary>
    /// Reads number tokens in order and stops quietly at the first token of another kind, returning
    /// what was read so far.
    /// </summary>
    public override List<SvgNumber> Resolve(DocumentSession2 session, GrammarParser2 parser)
    {
        WrapperNode2 node = parser.GetNoteRecord();
        ScaledValueSeries series = (ScaledValueSeries)CreateBuilder(session);
        // With no node there is nothing to read, so the empty series is returned.
        if (node == null)
        {
            return series.GetValue();
        }
        NodeResolver resolver = NodeResolver.Create(node);
        do
        {
            switch (resolver.GetCurrent().ChildCount())
            {
                case RealToken:
                    // Parsing uses Resources2.Culture so the decimal separator does not depend on
                    // the machine's culture.
                    series.AddValue(float.Parse(resolver.GetCurrent().TextValue(), Resources2.Culture));
                    break;
                case IntegerToken:
                    series.AddValue(long.Parse(resolver.GetCurrent().TextValue(), Resources2.Culture));
                    break;
                // An exponent token scales the value added just before it; the first character is
                // dropped before the digits are parsed, so that character must be present.
                case ExponentToken:
                    series.ScaleLast(long.Parse(resolver.GetCurrent().TextValue().Substring(1), Resources2.Culture));
                    break;
                default:
                    return series.GetValue();
            }
        }
        while (resolver.MoveNext());
        return series.GetValue();
    }
}
