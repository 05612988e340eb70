/// <summary>
/// Supplies a single context object through one getter.
/// </summary>
interface IContextProvider2 {
    ContextInfo GetContext();
}
