/*
 * Pushes the count from CountUntilKeyword onto the context. A negative count instead sends an
 * EmptyRecord error. Process always returns true.
 */
using System;

#nullable disable

#pragma warning disable CS1591, CS0419, CS0105, CS1573, CS1570, CS0067, CS8618, CS0169, CS0649, CS3001

[Serializable]
internal sealed class IntegerPushOperation : LazyTypeBase
{
  public override string GetKindName() => StringDecoder2.GetString(1580236385);

  public override bool Process(ExecutionContext context)
  {
    int num = context.CountUntilKeyword();
    if (num < 0)
      ProtocolMessage.SendError(context, new EmptyRecord());
    else
      context.Push(num);
    return true;
  }
}
