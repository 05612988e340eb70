/*
 * Rule whose Process invokes one method on the current scope and always returns true.
 */
using System;

#nullable enable
[Serializable]
internal sealed class ResetRule : ElementSet
{
  public override string GetKindName()
  {
    return StringDecoder2.GetString(1581230973);
  }

  public override bool Process(ExecutionContext context)
  {
    context.GetCurrentScope().__n48f90db49cb84c0b580ec755();
    return true;
  }
}
