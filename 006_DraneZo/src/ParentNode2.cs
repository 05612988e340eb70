using System.Collections.Generic;

#nullable disable
/// <summary>
/// Both lists start out empty and are never null unless a setter assigns null.
/// </summary>
internal sealed class ParentNode2 : TypeNode, IEntryList
{
  private TypeNode parent;
  private List<TypeNode> children;
  private List<TypeNode> annotations;

  public ParentNode2(TypeNode parent)
  {
    this.parent = parent;
    this.children = new List<TypeNode>();
    this.annotations = new List<TypeNode>();
  }

  public TypeNode GetParent() => this.parent;

  public void SetParent(TypeNode parent) => this.parent = parent;

  public List<TypeNode> GetChildren() => this.children;

  /// <summary>
  /// The list given here is kept by reference, so later changes made by the caller are visible in
  /// this node.
  /// </summary>
  public void SetChildren(List<TypeNode> children)
  {
    this.children = children;
  }

  public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
  {
    visitor.VisitInitializer(this);
  }

  public List<TypeNode> Annotations
  {
    get => this.annotations;
    set => this.annotations = value;
  }
}
