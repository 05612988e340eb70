/// <summary>
/// Abstract base over four interfaces whose only member requires subclasses to return a
/// DraneZo.Resources.
/// </summary>
internal abstract class ResourceHolderBase : IResourceBase, IComparableBase, IElementContainer, IDocumentContext3
{
    /// <summary>
    /// SpecialName marks this method as special in metadata.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract DraneZo.Resources Resources();
}
