/*
 * A fragment node that stores a parent and a child fragment, read and replaced through plain get
 * and set methods, and hands itself to a visitor's break handler.
 */
using System.Runtime.CompilerServices;

#nullable enable

internal sealed class BinaryNode3 : Fragment
{
  private Fragment parent;
  private Fragment child;

  [SpecialName]
  public Fragment GetParent() => this.parent;

  [SpecialName]
  public void SetParent(Fragment value) => this.parent = value;

  [SpecialName]
  public Fragment GetChild() => this.child;

  [SpecialName]
  public void SetChild(Fragment value) => this.child = value;

  public void Accept(IVisitor2 visitor) => visitor.VisitBreak(this);
}
