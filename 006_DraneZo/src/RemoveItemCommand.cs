using System;

#nullable disable
[Serializable]
internal sealed class RemoveItemCommand : ItemProvider2
{
  public override string GetKindName() => StringDecoder2.GetString(1580674877);

  public override bool Process(ExecutionContext context)
  {
    // The path is filled first and then a new one is started, so nothing carries over into the
    // next path.
    context.GetCurrentScope().FillPath(context);
    context.GetCurrentScope().CreatePath();
    return true;
  }
}
