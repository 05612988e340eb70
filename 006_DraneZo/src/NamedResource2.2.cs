/// <summary>
/// Wraps an SVG element as a named resource with an alternate name and an owning dictionary, and
/// registers itself as an observer of the element when it is built.
/// </summary>
internal class NamedResource2<T> : ResourceBase2<SvgElement, T>, ITextNode2
{
  private string alternateName;
  private ResourceDictionary owner;

  protected NamedResource2(SvgElement A_0, string A_1, string A_2, string A_3, ResourceDictionary A_4)
    : base(A_0, A_1, A_2)
  {
    this.alternateName = A_3;
    this.owner = A_4;
    this.GetElement().AddObserver(this);
  }

  public override string GetNodeName()
  {
    // The base name is preferred when the element has it as an id. Otherwise the alternate name is
    // used if it is non-empty and also an id. If neither matches, the base name is still returned.
    string str = base.GetNodeName();
    if (this.GetElement().HasId(str))
      return str;
    return !string.IsNullOrEmpty(this.alternateName) && this.GetElement().HasId(this.alternateName) ? this.alternateName : str;
  }

  public virtual string GetElementName() => this.GetLocalName();

  public ResourceDictionary GetOwner() => this.owner;
}
