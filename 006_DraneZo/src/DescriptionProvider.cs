internal sealed class DescriptionProvider : DescriptionBase
{
    /// <summary>
    /// Returns a fixed table string and reads no instance state.
    /// </summary>
    public override string __n47adfeac4d6adc477d076756()
    {
        return StringTable5.Lookup(-843728401);
    }
}
