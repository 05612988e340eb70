/// <summary>
/// Injectable, configurable mapper that turns a TSource into a dqg of TResult.
/// </summary>
internal interface IMapper<TSource, TResult> : IInjectable, IDictionaryAccessor, IConfigurable2
{
    dqg<TResult> Map(TSource source);
}
