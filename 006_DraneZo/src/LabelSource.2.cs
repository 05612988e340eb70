/// <summary>
/// Returns a fixed string taken from StringTable5 under one constant key.
/// </summary>
internal sealed class LabelSource : Converter4
{
    public override string __n47adfeac4d6adc477d076756()
    {
        return StringTable5.Lookup(-843909226);
    }
}
