/*
 * Pushes each value of the current item's data onto the context as a double, in array order.
 * Nothing is pushed when the data is empty, and true is returned either way.
 */
using System;

[Serializable]
internal sealed class WriteDoublesOp : ValueOperation2
{
  public override string GetKeyName() => StringTable.GetString(1671188734);

  public override bool WriteDoubles(IEvaluationContext context)
  {
    if (!context.GetCurrentItem().GetData().IsEmpty)
    {
      float[] values = ArrayConverter.ToFloats(context.GetCurrentItem().GetData());
      for (int index = 0; index < values.Length; ++index)
        context.Push((double) values[index]);
    }
    return true;
  }
}
