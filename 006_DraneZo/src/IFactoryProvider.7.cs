/// <summary>
/// Hands out an ObjectFactory.
/// </summary>
internal interface IFactoryProvider
{
    ObjectFactory GetFactory();
}
