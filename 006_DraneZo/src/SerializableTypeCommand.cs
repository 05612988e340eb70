using System;
using System.Runtime.Serialization;

#nullable disable
[Serializable]
internal sealed class SerializableTypeCommand : LazyTypeBase
{
  private bool isGiven = false;

  /// <summary>
  /// isGiven is always false inside the constructor, so InitComponents runs on every construction.
  /// </summary>
  public SerializableTypeCommand()
  {
    if (this.isGiven)
      return;
    this.InitComponents();
    this.isGiven = true;
  }

  /// <summary>
  /// The deserialization constructor leaves allowedTypes unset.
  /// </summary>
  public SerializableTypeCommand(SerializationInfo info, StreamingContext context)
  {
  }

  public override string GetKindName() => StringDecoder2.GetString(1580710985);

  private void InitComponents() => this.allowedTypes = new Type[1]
  {
    typeof (IntegerValue6)
  };

  public override bool Process(ExecutionContext context)
  {
    int index = context.PeekSsp().GetIntValue();
    // The value equal to the count passes this check, so only negative indices or indices above
    // the count are rejected.
    bool outOfRange = index < 0 || index > context.GetCount();
    if (outOfRange)
      ProtocolMessage.SendError(context, new LabelProvider12());
    else
      context.DuplicateBelow(index);
    return true;
  }
}
