/// <summary>
/// Combines four inherited interfaces and adds pen style map and lookup getters.
/// </summary>
internal interface IPenLookupProvider : IOperatorItem, IPageContext2, IResourceOwner, IElementContainer
{
    IStyleMap GetPen();

    IActivatable GetLookup();
}
