/*
 * Formats the target's two coordinate fields with the ImageTools culture and joins them with a
 * comma. It places them between fixed text pieces, adds the binding name, closes with a brace and
 * hands the text to context.anue.
 */
using System;
using System.Text;

internal sealed  class PositionReporter: StyleApplier3
{
  
  public override void ApplyTo(ParseResult result)
  {
    // The cast requires the result to be a TargetBinding; any other type throws
    // InvalidCastException.
    TargetBinding binding = (TargetBinding) (object) result;
    StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1580711772));
    builder.Append(binding.GetTarget().cmkp.ToString((IFormatProvider) ImageTools.Culture)).Append(',').Append(binding.GetTarget().cmkq.ToString((IFormatProvider) ImageTools.Culture)).Append(StringDecoder2.GetString(1580711760)).Append(binding.GetName()).Append('}');
    string str = builder.ToString();
    context.anue(str);
  }
}
