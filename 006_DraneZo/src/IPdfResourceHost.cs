/// <summary>
/// Path container and document context that also yields a DraneZo.Resources.
/// </summary>
internal interface IPdfResourceHost : IPathContainer, IDocumentContext6
{
    DraneZo.Resources GetResources();
}
