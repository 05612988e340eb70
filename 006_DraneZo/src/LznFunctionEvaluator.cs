/*
 * Registers the members of lzn and evaluates named functions against an lzn target.
 * EvaluateFunction compares the name with string-table keys to choose a getter or setter. These
 * cover the decimal value, the text, the format, and an invariant-culture string form of the
 * value. Getters return a result directly, setters defer to the base evaluator afterwards, and an
 * unknown name throws BindingException.
 */
#nullable disable
using System;
using System.Globalization;

internal sealed partial class LznFunctionEvaluator : FunctionMapping
{
  static LznFunctionEvaluator() => LznFunctionEvaluator.mappedType = typeof (lzn);

  public override void RegisterProperties()
  {
    this.Register(StringTable.Get(1422489763), MappingKind.Member);
    this.Register(StringTable.Get(1422079549), MappingKind.Member);
    this.Register(StringTable.Get(1422763933), MappingKind.Member);
    this.Register(StringTable.Get(1422268441), MappingKind.Member);
  }

  public override Type TargetType() => LznFunctionEvaluator.mappedType;

  protected override Type BaseType() => MemberRegistry.RootType;

  protected override ResultValue EvaluateFunction(string name, ResultValue target, ResultValue[] arguments)
  {
    lzn value = (lzn) target.GetObject();
    if (name == StringTable.Get(1422489779))
    {
      // Only the two value getters check for a null target; they return an empty result in that
      // case.
      if (value == null)
        return EmptyResult();
      // If the value holds no number, .Value throws InvalidOperationException.
      return NumberResult((double) value.GetValue().Value);
    }
    if (name == StringTable.Get(1422489735))
    {
      // The argument is read as a double and then converted to decimal, so the stored value is
      // limited to double precision.
      value.SetValue(new decimal?((decimal) arguments[0].ToDouble()));
      return base.EvaluateFunction(name, target, arguments);
    }
    if (name == StringTable.Get(1422489755))
      return TextResult(value.GetText());
    if (name == StringTable.Get(1422489829))
    {
      value.SetText(arguments[0].ToString());
      return base.EvaluateFunction(name, target, arguments);
    }
    if (name == StringTable.Get(1422489847))
      return TextResult(value.GetFormat());
    if (name == StringTable.Get(1422489797))
    {
      value.SetFormat(arguments[0].ToString());
      return base.EvaluateFunction(name, target, arguments);
    }
    if (name == StringTable.Get(1421989611))
    {
      if (value == null)
        return EmptyResult();
      decimal number = value.GetValue().Value;
      // Invariant culture always uses a period as the decimal point, so 1234.5 becomes "1234.5"
      // whatever the current culture is.
      return TextResult(number.ToString((IFormatProvider) CultureInfo.InvariantCulture));
    }
    if (name == StringTable.Get(1421989627))
    {
      // NumberStyles.Any accepts signs, thousands separators, currency symbols and exponents under
      // invariant rules. Text that still cannot be parsed throws FormatException.
      value.SetValue(new decimal?(decimal.Parse(arguments[0].ToString(), NumberStyles.Any, (IFormatProvider) CultureInfo.InvariantCulture)));
      return base.EvaluateFunction(name, target, arguments);
    }
    throw new BindingException(StringTable.Get(1422489819));
  }
}
