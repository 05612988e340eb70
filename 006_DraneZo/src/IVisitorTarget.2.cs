/// <summary>
/// Takes a ppp settings object through Configure.
/// </summary>
internal interface IVisitorTarget
{
    void Configure(ppp settings);
}
