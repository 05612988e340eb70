/// <summary>
/// Combines several page and paragraph contracts and exposes a DraneZo.XForm.
/// </summary>
internal interface IFormPage : IPageObject, IOperatorInfo, IDocumentContext5, wp, IParagraphList
{
    DraneZo.XForm GetXForm();
}
