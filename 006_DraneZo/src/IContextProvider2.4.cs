/// <summary>
/// Declares one parameterless accessor that returns a qge object.
/// </summary>
internal interface IContextProvider2
{
    qge GetContext();
}
