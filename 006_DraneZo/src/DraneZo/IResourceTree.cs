/*
 * Page tree that also exposes its Resources object through GetResources.
 */
namespace DraneZo
{
    internal interface IResourceTree : IPageTree, IPageLayout
    {
        DraneZo.Resources GetResources();
    }
}
