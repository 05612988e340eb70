/*
 * Abstract node base that keeps a NodeDefinition root, which only subclasses can set, and a
 * RenderOptions4 list that callers edit in place.
 */
using System.Collections.Generic;

internal abstract class ItemNode: NamedElement2
{
  private NodeDefinition root;

  private readonly IList<RenderOptions4> items = new List<RenderOptions4>();

  public ItemNode(Context2 context) : base(context)
  {
  }

  public NodeDefinition GetRoot()
  {
    return this.root;
  }

  protected void SetRoot(NodeDefinition value)
  {
    this.root = value;
  }

  public IList<RenderOptions4> GetItems()
  {
    return this.items;
  }

  /// <summary>
  /// The base returns null for any target and arguments, and subclasses may override it.
  /// </summary>
  public virtual object Invoke(object target, object[] args)
  {
    return null;
  }
}
