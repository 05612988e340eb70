/*
 * Builds an SvgAngle by walking the parser's footer record node by node. Each node's child count
 * picks a builder action or causes a failure.
 */
using System;

#nullable disable

internal sealed class NumberTokenParser : SourceResolver<SvgAngle>
{
  public override ValueHolder25<SvgAngle> CreateBuilder(DocumentSession2 session) => new ParsedBuilder(session);

  public override SvgAngle Resolve(DocumentSession2 session, GrammarParser2 parser)
  {
    WrapperNode2 footer = parser.GetFooterRecord();
    if (footer == null)
      ThrowHelper.ThrowError12();
    ParsedBuilder builder = (ParsedBuilder) this.CreateBuilder(session);
    NodeResolver resolver = NodeResolver.Create(footer);
    do
    {
      // The child count acts as a node-kind tag. Three tags set fixed values through gjks, three
      // parse the node text as numbers, and any other tag throws.
      switch (resolver.__n53a3df958be80e7decce572c().ChildCount())
      {
        case 9:
          builder.gjks(2);
          continue;
        case 15:
          // The first character of the text is dropped before parsing, so "x42" gives 42. Parsing
          // uses Resources2.Culture.
          builder.gjkt(long.Parse(resolver.__n53a3df958be80e7decce572c().TextValue().Substring(1), (IFormatProvider) Resources2.Culture));
          continue;
        case 17:
          builder.gjkr(float.Parse(resolver.__n53a3df958be80e7decce572c().TextValue(), (IFormatProvider) Resources2.Culture));
          continue;
        case 18:
          builder.gjks(4);
          continue;
        case 24:
          builder.gjkr(long.Parse(resolver.__n53a3df958be80e7decce572c().TextValue(), (IFormatProvider) Resources2.Culture));
          continue;
        case 45:
          builder.gjks(3);
          continue;
        default:
          ThrowHelper.ThrowError12();
          continue;
      }
    }
    while (resolver.__n9a7ea0a680829a5faff69b27());
    // After the walk, the last node must end exactly one before the position the parser reports;
    // otherwise parsing fails.
    if (resolver.__n53a3df958be80e7decce572c().ResolvedEnd() != parser.__n12f4596d88eabd044fc68750().__naeccd41de2c455a41ee2d52d() - 1)
      ThrowHelper.ThrowError12();
    return builder.GetValue();
  }
}
