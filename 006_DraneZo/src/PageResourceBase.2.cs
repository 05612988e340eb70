/// <summary>
/// Abstract base over utt and three interfaces whose one added member, Resources, returns a
/// DraneZo.Resources object.
/// </summary>
internal abstract class PageResourceBase : utt, IResourcesHolder, olq, IPageContext
{
    public abstract global::DraneZo.Resources Resources();
}
