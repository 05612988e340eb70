/// <summary>
/// Combines several document and page interfaces and returns an XForm.
/// </summary>
internal interface IXFormHolder : IDocumentNode2, IContentOperator, IPageContext2, ICommand2, IPathCollection
{
    DraneZo.XForm GetXForm();
}
