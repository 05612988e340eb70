/// <summary>
/// ValueResolver turns a literal into a value. Numbers are wrapped in NumberValue and values pass
/// through unchanged. Lengths are scaled by 72 over the display's vertical DPI, so 96 DPI gives
/// 0.75. Anything else yields its inner value, or falls back to ParseDefault.
/// </summary>
internal abstract class ValueBase : LiteralBase, IValue, IResolvable
{
	internal class ValueResolver : ParserBase
	{
		public override LiteralBase Parse(LiteralBase value, ParseContext context, ParseOptions options)
		{
			if (value is NumberLiteral)
			{
				return new NumberValue(value);
			}

			if (value is ValueBase)
			{
				return value;
			}

			if (value is LengthLiteral)
			{
				float dpi = context.GetDocument().GetDisplay().GetVerticalDpi();
				return LengthValue.Create(value.GetToken().GetText(), ResourceLookup.GetString(488285479), 72f / dpi);
			}

			IValue inner = value.GetInner();
			if (inner != null)
			{
				return (LiteralBase)inner;
			}

			return ParseDefault(value, context, options);
		}
	}
}
