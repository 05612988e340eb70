/// <summary>
/// One override returns 0 and GetMaximum returns 100, so every instance reports the same fixed
/// pair.
/// </summary>
internal sealed class PercentRange : vee, tzt, boa, IDescribable2, msj, fuo
{
    [System.Runtime.CompilerServices.SpecialName]
    public override int __n6beeac1cfc642747734316e8()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetMaximum()
    {
        return 100;
    }
}
