/*
 * Operator that takes the current scope's Alignment result, pushes it onto the context as a
 * ProtocolMessage, and returns true.
 */
using System;

#nullable disable
[Serializable]
internal sealed class AppendItemAction : FontSubsetter4
{
  public override string GetKindName() => StringDecoder2.GetString(1580235134);

  public override bool Process(ExecutionContext context)
  {
    context.Push((ProtocolMessage) context.GetCurrentScope().Alignment());
    return true;
  }
}
