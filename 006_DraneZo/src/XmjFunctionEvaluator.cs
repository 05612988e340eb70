/*
 * Registers the members of xmj and evaluates named functions against an xmj target. It uses the
 * same function keys as the lzn evaluator, but the value here is a string. Getters return text
 * results directly. Setters store the string form of the first argument and then defer to the base
 * evaluator. An unknown name throws BindingException.
 */
#nullable disable
using System;

internal sealed partial class XmjFunctionEvaluator : FunctionMapping
{
  static XmjFunctionEvaluator() => XmjFunctionEvaluator.mappedType = typeof (xmj);

  public override void RegisterProperties()
  {
    this.Register(StringTable.Get(1422489763), MappingKind.Member);
    this.Register(StringTable.Get(1422079549), MappingKind.Member);
    this.Register(StringTable.Get(1422763933), MappingKind.Member);
    this.Register(StringTable.Get(1422268441), MappingKind.Member);
  }

  public override Type TargetType() => XmjFunctionEvaluator.mappedType;

  protected override Type BaseType() => MemberRegistry.RootType;

  protected override ResultValue EvaluateFunction(string name, ResultValue target, ResultValue[] arguments)
  {
    xmj value = (xmj) target.GetObject();
    if (name == StringTable.Get(1422489779))
      return TextResult(value.GetValue());
    if (name == StringTable.Get(1422489735))
    {
      // Only arguments[0] is read; an empty argument array throws IndexOutOfRangeException.
      value.SetValue(arguments[0].ToString());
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
    // This key pair reads and writes the same string as the value pair. In the lzn evaluator, the
    // same pair converts through invariant-culture text instead.
    if (name == StringTable.Get(1421989611))
      return TextResult(value.GetValue());
    if (name == StringTable.Get(1421989627))
    {
      value.SetValue(arguments[0].ToString());
      return base.EvaluateFunction(name, target, arguments);
    }
    throw new BindingException(StringTable.Get(1422489819));
  }
}
