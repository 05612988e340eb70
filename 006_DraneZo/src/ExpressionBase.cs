/*
 * Converts value nodes into expression nodes: raw values are wrapped, expressions pass through,
 * pixel values are rescaled, and anything else gets its own expression form or falls back.
 */
using System;

internal abstract partial class ExpressionBase : ValueNode, IExpression, IEvaluable
{
  internal partial class ExpressionRewriter : ValueConverter
  {
    public override ValueNode Convert(ValueNode value, ConversionContext context, RenderEnvironment environment)
    {
      if (value is RawValue)
        return (ValueNode) new RawExpression(value);
      if (value is ExpressionBase)
        return value;
      if (value is PixelValue)
      {
        float hres = context.GetEnvironment().GetDevice().GetDpiX();
        // The scale is 72 divided by the device's horizontal DPI, so at 96 DPI the token is parsed
        // with factor 0.75.
        return LengthParser.Parse(value.GetToken().GetText(), StringLookup.Get(-1127589037), 72f / hres);
      }
      IExpression expression = value.AsExpression();
      return expression == null ? this.ConvertFallback(value, context, environment) : (ValueNode) expression;
    }

    public override object Clone()
    {
      return this.MemberwiseClone();
    }
  }
}
