/*
 * Operator whose Process reports a new SerializableFault through ProtocolMessage.SendError and
 * then returns true.
 */
using System;

#nullable disable
[Serializable]
internal sealed class AddFormatAction : OperatorSet
{
  public override string GetKindName() => StringDecoder2.GetString(1580236088);

  public override bool Process(ExecutionContext context)
  {
    ProtocolMessage.SendError(context, new SerializableFault());
    return true;
  }
}
