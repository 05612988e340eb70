using System;

#nullable disable

#pragma warning disable CS1591, CS0419, CS0105, CS1573, CS1570, CS0067, CS8618, CS0169, CS0649, CS3001

[Serializable]
internal sealed class DoubleConvertOperation : ConfigurableComponent
{
  public override string GetKindName() => StringDecoder2.GetString(1580234983);

  public override bool Process(ExecutionContext context)
  {
    // Pushes the current scope's opacity converted to double.
    context.Push((double) context.GetCurrentScope().GetOpacity());
    return true;
  }
}
