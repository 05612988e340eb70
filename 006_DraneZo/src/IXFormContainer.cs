/// <summary>
/// Combines five interfaces and adds one accessor that returns a DraneZo.XForm.
/// </summary>
interface IXFormContainer : IPenLookupProvider, IOperatorItem, IPageContext2, IResourceOwner, IElementContainer
{
    DraneZo.XForm GetXForm();
}
