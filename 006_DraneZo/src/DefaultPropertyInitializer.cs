/*
 * A serializable execution step that pushes six inherited integer fields onto the context as
 * IntegerValue6 messages, in the order drwe, MaxX, MinY, MaxY, MinScale, MaxScale, and then
 * reports success.
 */
using System;

#nullable disable

[Serializable]
internal sealed class DefaultPropertyInitializer : FontSubsetter4
{
  public override string GetKindName()
  {
    return StringDecoder2.GetString(1580233493);
  }

  public override bool Process(ExecutionContext context)
  {
    context.__n72e6ed4ee229fc2652542484((ProtocolMessage) new IntegerValue6(drwe));
    context.__n72e6ed4ee229fc2652542484((ProtocolMessage) new IntegerValue6(MaxX));
    context.__n72e6ed4ee229fc2652542484((ProtocolMessage) new IntegerValue6(MinY));
    context.__n72e6ed4ee229fc2652542484((ProtocolMessage) new IntegerValue6(MaxY));
    context.__n72e6ed4ee229fc2652542484((ProtocolMessage) new IntegerValue6(MinScale));
    context.__n72e6ed4ee229fc2652542484((ProtocolMessage) new IntegerValue6(MaxScale));
    return true;
  }
}
