/// <summary>
/// Contract that hands out an ISessionScope through GetContext.
/// </summary>
internal interface IContextProvider
{
    ISessionScope GetContext();
}
