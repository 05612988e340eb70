/*
 * Operator that calls ReleaseCurrent(true) on the execution context and reports success by
 * returning true.
 */
using System;

#nullable disable
[Serializable]
internal sealed class EnableFlagAction : OperatorSet
{
  public override string GetKindName() => StringDecoder2.GetString(1580224116);

  public override bool Process(ExecutionContext context)
  {
    context.ReleaseCurrent(true);
    return true;
  }
}
