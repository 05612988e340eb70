/// <summary>
/// Reports a StateKind source through one parameterless getter method.
/// </summary>
internal interface IProvider2
{
    StateKind GetSource();
}
