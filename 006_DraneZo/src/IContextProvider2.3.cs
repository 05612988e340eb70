/// <summary>
/// Supplies a BoundsOptions value through one parameterless getter.
/// </summary>
internal interface IContextProvider2
{
    BoundsOptions GetContext();
}
