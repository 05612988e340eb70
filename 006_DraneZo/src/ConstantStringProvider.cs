/// <summary>
/// Returns one fixed string, fetched from the shared string table by key.
/// </summary>
internal sealed class ConstantStringProvider:Alignment6{public override string __n47adfeac4d6adc477d076756(){return StringTable5.Lookup(-844186389);}}
