/*
 * Reads a run of numeric tokens from a source node into a color builder and builds the resulting
 * value. Input that is malformed or that ends early is rejected.
 */
using System;

internal sealed class NumericArrayParser : ObjectFactoryBase<AnimatedRect>
{
  public override Builder<AnimatedRect> CreateContext(CreationContext A_0) => new ColorBuilder(A_0);

  public override AnimatedRect ReadValue(CreationContext A_0, ParseInput A_1)
  {
    SourceNode source = A_1.GetSourceNode();
    if (source == null)
      ErrorHelper.ThrowErrorCode12();
    ColorBuilder builder = (ColorBuilder) this.CreateContext(A_0);
    ValueAdapter adapter = ValueAdapter.Wrap(source);
    // Kind 15 tokens drop their first character and the rest is parsed as a long exponent. Kind 17
    // tokens are parsed as floats, and kind 24 tokens as longs that are then converted to float.
    // Any other kind is an error. Parsing uses the culture held by CultureHolder2.
    do
    {
      switch (adapter.GetTarget().GetKind())
      {
        case 15:
          builder.ApplyExponent(long.Parse(adapter.GetTarget().GetText().Substring(1), (IFormatProvider) CultureHolder2.Culture));
          break;
        case 17:
          builder.AddValue(float.Parse(adapter.GetTarget().GetText(), (IFormatProvider) CultureHolder2.Culture));
          break;
        case 24:
          builder.AddValue((float) long.Parse(adapter.GetTarget().GetText(), (IFormatProvider) CultureHolder2.Culture));
          break;
        default:
          ErrorHelper.ThrowErrorCode12();
          break;
      }
    }
    while (adapter.IsResolved());
    // After the loop, the last token read must sit immediately before the end of the input span.
    // This rejects any trailing content.
    if (adapter.GetTarget().GetIndex() != A_1.GetSpan().GetEnd() - 1)
      ErrorHelper.ThrowErrorCode12();
    return builder.Build();
  }
}
