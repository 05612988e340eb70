/*
 * Pops one integer and pushes it back unchanged if it is zero or positive. A negative value sets a
 * type-mismatch error and nothing is pushed.
 */
using System;

[Serializable]
internal sealed class WriteIntOp : ValueOperation
{
  public override string GetKeyName() => StringTable.GetString(1671190074);

  public override bool WriteInt(IEvaluationContext context)
  {
    int value = context.PopInt();
    if (value < 0)
      ResultValue.SetError(context, new TypeMismatchError());
    else
      context.Push(value);
    return true;
  }
}
