using DraneZo;

/// <summary>
/// Returns an DraneZo XForm alongside the five inherited contracts.
/// </summary>
internal interface IFormProvider : IDocumentNode, IPlainSpec, IDocumentContext6, IPdfResourceHost, IPathContainer
{
    XForm GetForm();
}
