using System.Collections.Generic;

/// <summary>
/// Reads a list of transform clauses from a parsed node.
/// </summary>
internal sealed class ClauseListParser : SourceResolver<List<SvgTransform>>
{
    private const int ExponentToken = 15;
    private const int RealToken = 17;
    private const int IntegerToken = 24;
    private const int MatrixToken = 30;
    private const int CubicCurveToken = 46;
    private const int ArgumentsEndToken = 47;
    private const int QuadraticCurveToken = 50;
    private const int VerticalLineToken = 52;
    private const int HorizontalLineToken = 53;
    private const int MoveToToken = 58;
    private const int SeparatorToken = 62;

    public override ValueHolder25<List<SvgTransform>> CreateBuilder(DocumentSession2 session)
    {
        return new PathBuilder(session);
    }

    /// <summary>
    /// Reads argument tokens up to the end-of-arguments token; any other token kind raises an
    /// error.
    /// </summary>
    private void ReadArguments(NodeResolver resolver, PathBuilder builder)
    {
        do
        {
            // The token kind is read from the child count of the current node.
            int kind = resolver.GetCurrent().ChildCount();
            switch (kind)
            {
                case ExponentToken:
                    // The exponent scales the value added last, so it has to follow a number; the
                    // character before the digits is skipped.
                    builder.ScaleLastByPowerOfTen(long.Parse(resolver.GetCurrent().TextValue().Substring(1), Resources2.Culture));
                    break;
                case RealToken:
                    builder.AddValue(float.Parse(resolver.GetCurrent().TextValue(), Resources2.Culture));
                    break;
                case IntegerToken:
                    builder.AddValue(long.Parse(resolver.GetCurrent().TextValue(), Resources2.Culture));
                    break;
                case ArgumentsEndToken:
                    return;
                default:
                    ThrowHelper.ThrowError12();
                    break;
            }
        }
        while (resolver.MoveNext());
    }

    /// <summary>
    /// Unlike the number list, any token this method does not expect raises an error instead of
    /// ending the list.
    /// </summary>
    public override List<SvgTransform> Resolve(DocumentSession2 session, GrammarParser2 parser)
    {
        WrapperNode2 node = parser.GetErrorRecord();
        PathBuilder builder = (PathBuilder)CreateBuilder(session);
        // A missing node is allowed only for empty source text, which gives an empty list;
        // otherwise an error is raised.
        if (node == null)
        {
            if (parser.GetSource().GetLength() == 0)
            {
                return builder.GetValue();
            }
            ThrowHelper.ThrowError12();
        }
        NodeResolver resolver = NodeResolver.Create(node);
        do
        {
            switch (resolver.GetCurrent().ChildCount())
            {
                case MoveToToken:
                    // Steps past the clause token so that ReadArguments starts on the first
                    // argument.
                    resolver.MoveNext();
                    ReadArguments(resolver, builder);
                    // The clause is added only after its arguments, since the builder takes the
                    // values already collected.
                    builder.AddMoveTo();
                    break;
                case HorizontalLineToken:
                    resolver.MoveNext();
                    ReadArguments(resolver, builder);
                    builder.AddHorizontalLine();
                    break;
                case VerticalLineToken:
                    resolver.MoveNext();
                    ReadArguments(resolver, builder);
                    builder.AddVerticalLine();
                    break;
                case CubicCurveToken:
                    resolver.MoveNext();
                    ReadArguments(resolver, builder);
                    builder.AddCubicCurve();
                    break;
                case QuadraticCurveToken:
                    resolver.MoveNext();
                    ReadArguments(resolver, builder);
                    builder.AddQuadraticCurve();
                    break;
                case MatrixToken:
                    resolver.MoveNext();
                    ReadArguments(resolver, builder);
                    builder.AddMatrixTransform();
                    break;
                // Separators between clauses add nothing.
                case SeparatorToken:
                    break;
                default:
                    ThrowHelper.ThrowError12();
                    break;
            }
        }
        while (resolver.MoveNext());
        return builder.GetValue();
    }
}
