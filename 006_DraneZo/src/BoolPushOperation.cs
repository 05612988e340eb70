/*
 * Operator that pushes the boolean value true onto the execution context and always returns true
 * from Process.
 */
using System;

#nullable disable

#pragma warning disable CS1591, CS0419, CS0105, CS1573, CS1570, CS0067, CS8618, CS0169, CS0649, CS3001

[Serializable]
internal sealed class BoolPushOperation : OperatorSet
{
  public override string GetKindName() => StringDecoder2.GetString(1580234895);

  public override bool Process(ExecutionContext context)
  {
    context.Push(true);
    return true;
  }
}
