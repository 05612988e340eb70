/// <summary>
/// Adapts an hqe source into a DOM implementation.
/// </summary>
internal interface ISourceAdapter : IProviderExt
{
    IDomImplementation Adapt(hqe source);
}
