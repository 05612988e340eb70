using System;

#nullable disable
[Serializable]
internal sealed class OpenWindowCommand : NodeRegistry
{
  public override string GetKindName() => StringDecoder2.GetString(1580440145);

  /// <summary>
  /// Always reports an error to the context and still returns true.
  /// </summary>
  public override bool Process(ExecutionContext context)
  {
    ProtocolMessage.SendError(context, new TypeTokenTwo());
    return true;
  }
}
