/// <summary>
/// Feature whose title comes from the string table, with order 83, that after base registration
/// also passes itself to fsjb.
/// </summary>
internal sealed class RegisteredFeature : ypu
{
    public override string GetTitle()
    {
        return StringTable5.Lookup(-844764482);
    }

    internal override void Register()
    {
        base.Register();
        __n14304b1ac5fb60188eab5a3a().cdqz()
            .fsjb(this);
    }

    public override int GetOrder()
    {
        return 83;
    }
}
