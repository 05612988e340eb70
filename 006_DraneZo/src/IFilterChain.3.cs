internal interface IFilterChain
{
    /// <summary>
    /// The attribute marks Apply for concurrent calls; Clone yields a separate chain.
    /// </summary>
    [ThreadSafe(true)]
    FilterResult Apply(FilterInput input);
    IFilterChain Clone();
}
