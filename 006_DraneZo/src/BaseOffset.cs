/*
 * Holds an ordered list of ParseResult children and runs them as one unit. Execute calls each
 * child's Execute with the same context, in index order, and AddChild records this node as the
 * child's parent before storing it.
 */
using System.Collections;
using System.Collections.Generic;

internal abstract class BaseOffset : ParseResult, IEnumerable<ParseResult>, IEnumerable
{
  protected IList<ParseResult> children;

  public BaseOffset() => this.children = (IList<ParseResult>) new List<ParseResult>();

  public override void Execute(Context4 context)
  {
    for (int index = 0; index < this.ChildCount(); ++index)
      this[index].Execute(context);
  }

  public void AddRange(IList<ParseResult> items)
  {
    foreach (ParseResult item in (IEnumerable<ParseResult>) items)
      this.AddChild(item);
  }

  /// <summary>
  /// Null children are still stored, just without a parent link. The returned index is the new
  /// child's position, and it stays valid only until RemoveChildAt shifts later entries down.
  /// </summary>
  public int AddChild(ParseResult child)
  {
    if (child != null)
      child.SetParent(this);
    this.children.Add(child);
    return this.children.Count - 1;
  }

  public void RemoveChildAt(int index) => this.children.RemoveAt(index);

  private ParseResult GetChildAt(int index) => this.children[index];

  public int ChildCount() => this.children.Count;

  public override string ToString() => this.children.ToString();

  public IEnumerator<ParseResult> GetEnumerator() => this.children.GetEnumerator();

  IEnumerator IEnumerable.GetEnumerator() => this.children.GetEnumerator();

  public ParseResult this[int index] => this.GetChildAt(index);
}
