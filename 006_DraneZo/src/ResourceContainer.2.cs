/// <summary>
/// Container base that also owns page resources, exposed through the abstract Resources method.
/// </summary>
internal abstract class ResourceContainer : ContainerBase, IPageResources, INodeGroup, IResourceOwner
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract DraneZo.Resources Resources();
}
