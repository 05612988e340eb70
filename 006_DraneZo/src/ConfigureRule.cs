/*
 * Rule whose Process passes the result of a current-scope call into a context call, then always
 * reports success.
 */
using System;

#nullable enable
[Serializable]
internal sealed class ConfigureRule : ConfigurableComponent
{
  public override string GetKindName()
  {
    return StringDecoder2.GetString(1580235116);
  }

  public override bool Process(ExecutionContext context)
  {
    context.__n72e6ed4ee229fc2652542484(context.GetCurrentScope().__nbf4cd362252e3225ee958e32());
    return true;
  }
}
