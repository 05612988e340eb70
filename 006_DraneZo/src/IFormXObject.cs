/// <summary>
/// Combines several operator, page-context and content-source contracts and adds access to the
/// underlying DraneZo.XForm.
/// </summary>
internal interface IFormXObject : IBinding, IOperatorInfo, IPageContext2, IOperatorSource, IContentSource {
    DraneZo.XForm GetForm();
}
