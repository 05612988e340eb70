/// <summary>
/// Supplies one hyl element through GetElement.
/// </summary>
internal interface IElementHolder
{
    hyl GetElement();
}
