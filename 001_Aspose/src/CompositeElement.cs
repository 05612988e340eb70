/*
 * Keeps an ordered list of child drawables and forwards WriteTo to each child in insertion order.
 * AddChild rejects null, tags the child with this parent through SetTag, and returns the child's
 * index in the list.
 */
using System;
using System.Collections;

internal abstract class CompositeElement : IDrawable2 {
  private ArrayList children = new ArrayList();

  protected CompositeElement() {
  }

  public override void WriteTo(ShapeVisitor visitor) {
    foreach (object child in children) {
      ((IDrawable2) child).WriteTo(visitor);
    }
  }

  public int AddChild(IDrawable2 child) {
    if (child == null) {
      throw new ArgumentNullException(StringTable.GetString(-301239931));
    }
    child.SetTag(this);
    return children.Add(child);
  }

  public void AddChildren(IDrawable2[] items) {
    for (int index = 0; index < items.Length; index++) {
      AddChild(items[index]);
    }
  }

  protected virtual bool IsChildAllowed(IDrawable2 child) {
    return false;
  }

  public IDrawable2 this[int index] => (IDrawable2)children[index];
 
  public int GetChildCount() {
    return children.Count;
  }

  /// <summary>
  /// Returns the live list rather than a copy, so changes made through it affect WriteTo and the
  /// indexer.
  /// </summary>
  public ArrayList GetChildren() {
    return children;
  }
}
