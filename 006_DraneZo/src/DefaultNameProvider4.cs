/// <summary>
/// Returns one fixed StringTable5 entry, also among BoundingBox5's listed names.
/// </summary>
internal sealed class DefaultNameProvider4 : Alignment6
{
    public override string __n47adfeac4d6adc477d076756()
    {
        return StringTable5.Lookup(-844174610);
    }
}
