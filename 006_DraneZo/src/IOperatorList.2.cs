/// <summary>
/// Holds IProviderSource operators in a List and adds them one at a time.
/// </summary>
internal interface IOperatorList
{
    global::System.Collections.Generic.List<IProviderSource> GetOperators();

    void AddOperator(IProviderSource item);
}
