using System;

#nullable disable
[Serializable]
internal sealed class ClearSelectionCommand : OperatorSet
{
  public override string GetKindName() => StringDecoder2.GetString(1580235163);

  /// <summary>
  /// Pushes the current scope's line width onto the stack and never fails.
  /// </summary>
  public override bool Process(ExecutionContext context)
  {
    context.PushFloat(context.GetCurrentScope().GetLineWidth());
    return true;
  }
}
