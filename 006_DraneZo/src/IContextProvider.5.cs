/// <summary>
/// Supplies a Context instance through its single method, GetContext.
/// </summary>
internal interface IContextProvider
{
    Context GetContext();
}
