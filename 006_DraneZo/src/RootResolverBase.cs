/// <summary>
/// GetRootNode follows __nbe29bbae09e053d2b418aa01 while the entry is an ItemCallbackImpl with a
/// non-null link, then returns the last entry's fnqu().
/// </summary>
internal abstract class RootResolverBase : Edit
{
  protected ITreeNode GetRootNode()
  {
    AnnotationEntry docNodeParent = this.bqkr();
    while (docNodeParent is ItemCallbackImpl && docNodeParent.__nbe29bbae09e053d2b418aa01() != null)
      docNodeParent = docNodeParent.__nbe29bbae09e053d2b418aa01();
    return docNodeParent.fnqu();
  }

  public abstract bool IsTerminal();
}
