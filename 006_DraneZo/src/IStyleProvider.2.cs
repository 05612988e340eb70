/// <summary>
/// Supplies one style object of type myz.
/// </summary>
internal interface IStyleProvider
{
    myz GetStyle();
}
