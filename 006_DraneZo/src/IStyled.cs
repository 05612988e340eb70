/// <summary>
/// Returns a ranked style item and a name for the styled object.
/// </summary>
internal interface IStyled
{
    IRankedItem GetStyle();

    string GetName();
}
