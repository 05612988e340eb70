/*
 * Holds an ordered list of child elements and passes rendering, processing, type search, bounds
 * extension and release on to each child in list order. Adding, inserting, removing, clearing and
 * the indexer setter call ctbl on a child with this container when it goes in and with null when
 * it comes out. Render and the type searches let RenderException through unchanged. They wrap any
 * other exception in an ArgumentException that carries the child's type name, message and stack
 * trace as text.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

[Serializable]
internal abstract class Container3 : Element4
{
  /// <summary>
  /// List order is the order used by Render, Process, the type searches and ExtendBounds. The
  /// indexer setter can store null.
  /// </summary>
  private System.Collections.Generic.List<Element4> children = new System.Collections.Generic.List<Element4>();

  public override void Render(ElementVisitor visitor)
  {
    // When ctbg returns false, the whole subtree below this container is skipped.
    if (!this.ctbg())
      return;
    for (int index = 0; index < this.GetChildCount(); ++index)
    {
      Element4 child = this[index];
      try
      {
        child.Render(visitor);
      }
      catch (RenderException)
      {
        // Rethrowing here keeps RenderException from falling into the general catch below, so
        // callers still receive its original type.
        throw;
      }
      catch (Exception ex)
      {
        // Only the message and stack trace text survive; the original exception is not attached as
        // an inner exception.
        throw new ArgumentException(child.GetType().ToString() + " raised Exception: " + ex.Message + "\r\n" + ex.StackTrace + "\r\n");
      }
    }
  }

  public override void Process(PageRenderer5 renderer)
  {
    if (!this.ctbg())
      return;
    // Holds the last AncestorNode among the children, so a later one overrides an earlier one.
    AncestorNode ancestor = null;
    for (int index = 0; index < this.GetChildCount(); ++index)
    {
      Element4 child = this[index];
      child.Process(renderer);
      AncestorNode node = child as AncestorNode;
      if (node != null)
        ancestor = node;
    }
    if (ancestor == null)
      return;
    // Receives the total child count, not the ancestor's index: for children [A, Anc1, B, Anc2,
    // C], Anc2 is passed with 5.
    renderer.CloseSection(this.GetChildCount(), ancestor);
  }

  public override Element4 FindByType(Type type)
  {
    for (int index = 0; index < this.GetChildCount(); ++index)
    {
      Element4 child = this[index];
      try
      {
        Element4 found = child.FindByType(type);
        // Comparing FullName requires an exact type, so an instance of a subclass of type does not
        // match.
        if (found != null && found.GetType().FullName == type.FullName)
          return found;
      }
      catch (RenderException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new ArgumentException(child.GetType().ToString() + " raised Exception: " + ex.Message + "\r\n" + ex.StackTrace + "\r\n");
      }
    }
    // An empty container, or one where no child yields an exact match, returns null.
    return null;
  }

  public System.Collections.Generic.List<Element4> FindAllByType(Type type)
  {
    System.Collections.Generic.List<Element4> objList = new System.Collections.Generic.List<Element4>();
    for (int index = 0; index < this.GetChildCount(); ++index)
    {
      Element4 child = this[index];
      try
      {
        // Each direct child contributes at most one result, so three matching children give a list
        // of three.
        Element4 found = child.FindByType(type);
        if (found != null && found.GetType().FullName == type.FullName)
          objList.Add(found);
      }
      catch (RenderException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new ArgumentException(child.GetType().ToString() + " raised Exception: " + ex.Message + "\r\n" + ex.StackTrace + "\r\n");
      }
    }
    return objList;
  }

  public virtual void InsertChild(int index, Element4 child)
  {
    child.ctbl(this);
    this.children.Insert(index, child);
  }

  public virtual int AddChild(Element4 child)
  {
    child.ctbl(this);
    this.children.Add(child);
    // Returns the new child's position, for example 0 when the container was empty.
    return this.children.Count - 1;
  }

  public void AddChildrenFrom(Container3 other)
  {
    // Reads other's list directly; the children stay in other as well, and ctbl is called on each
    // with this container.
    foreach (Element4 child in other.children)
      this.AddChild(child);
  }

  public virtual void RemoveChild(Element4 child)
  {
    int num = this.children.IndexOf(child);
    // A child that is not in the list is ignored and ctbl is not called.
    if (num == -1)
      return;
    child.ctbl(null);
    this.children.RemoveAt(num);
  }

  public virtual void RemoveChildAt(int index)
  {
    this.children[index].ctbl(null);
    this.children.RemoveAt(index);
  }

  public void AddChildren(Element4[] items)
  {
    for (int index = 0; index < items.Length; ++index)
      this.AddChild(items[index]);
  }

  public virtual void Clear()
  {
    foreach (Element4 child in this.children)
    {
      // Null entries, possible through the indexer setter, are skipped.
      if (child != null)
        child.ctbl(null);
    }
    this.children.Clear();
  }

  [IndexerName("Child")]
  public virtual Element4 this[int index]
  {
    get => this.children[index];
    set
    {
      // The old occupant gets ctbl(null) and the new value gets ctbl(this); either one may be
      // null.
      Element4 obj = this.children[index];
      if (obj != null)
        obj.ctbl(null);
      obj = value;
      if (obj != null)
        obj.ctbl(this);
      this.children[index] = obj;
    }
  }

  public virtual int GetChildCount() => this.children.Count;

  /// <summary>
  /// Returns -1 when the child is absent.
  /// </summary>
  internal int IndexOfChild(Element4 child) => this.children.IndexOf(child);

  public bool CanHaveChildren() => true;

  internal override void Release()
  {
    // When ctbf is set, neither the children nor the base are released.
    if (this.ctbf)
      return;
    foreach (Element4 child in this.children)
      child.Release();
    this.children.Clear();
    // After this line, any member that reads the list throws, so nothing else may be called on a
    // released container.
    this.children = null;
    base.Release();
  }

  public override void ExtendBounds(
    ref PointF a,
    ref PointF b,
    TransformMatrix2 c)
  {
    // The base bounds come first, then each child widens a and b in place under the same matrix c.
    base.ExtendBounds(ref a, ref b, c);
    int index = 0;
    while (index < this.GetChildCount())
    {
      this[index].ExtendBounds(ref a, ref b, c);
      ++index;
    }
  }
}
