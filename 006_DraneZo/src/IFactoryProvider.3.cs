/// <summary>
/// Returns a kcy factory for a given hik argument.
/// </summary>
internal interface IFactoryProvider
{
    kcy GetFactory(hik p0);
}
