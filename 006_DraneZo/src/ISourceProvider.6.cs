/// <summary>
/// Supplies an IIndexedStorage through its single GetStorage method.
/// </summary>
internal interface ISourceProvider
{
    IIndexedStorage GetStorage();
}
