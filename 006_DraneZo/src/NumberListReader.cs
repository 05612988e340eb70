/*
 * Turns a token stream into a list of numbers. Real and integer tokens each append a value. An
 * exponent token has its first character removed and the rest passed to ScaleLast. The first token
 * of any other kind ends reading, and a null token source yields an empty list.
 */
using System.Collections.Generic;

internal sealed class NumberListReader : ValueReaderBase<List<NumericValue>>
{
    public override BuilderBase<List<NumericValue>> CreateBuilder(BuilderContext context)
    {
        return new ValueListBuilder(context);
    }

    public override List<NumericValue> ReadValues(BuilderContext context, ParseInput input)
    {
        TokenSource source = input.GetTokenSource();
        ValueListBuilder builder = (ValueListBuilder)CreateBuilder(context);
        if (source == null)
            return builder.Build();
        TokenReader reader = TokenReader.Create(source);
        do
        {
            switch (reader.GetCurrent().GetKind())
            {
                case TokenKind.Real:
                    builder.AddFloat(float.Parse(reader.GetCurrent().GetText(), NumberFormats.Invariant));
                    break;
                case TokenKind.Integer:
                    // Integers are parsed as long and then converted to float, so values beyond
                    // float precision are rounded.
                    builder.AddFloat(long.Parse(reader.GetCurrent().GetText(), NumberFormats.Invariant));
                    break;
                case TokenKind.Exponent:
                    builder.ScaleLast(long.Parse(reader.GetCurrent().GetText().Substring(1), NumberFormats.Invariant));
                    break;
                default:
                    return builder.Build();
            }
        } while (reader.MoveNext());

        return builder.Build();
    }
}
