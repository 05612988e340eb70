/// <summary>
/// Transform turns FactoryArgs into a wmi.
/// </summary>
internal interface ITransformer2
{
    wmi Transform(FactoryArgs p0);
}
