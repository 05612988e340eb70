/*
 * Keeps its own ArrayList of child ArrayExpression objects in step with the base class's element
 * storage, and holds two index markers that both start at -1 until set.
 */
using System.Collections;

internal sealed class ChildContainer : ArrayExpression
{
  private ArrayList children;
  private int primaryIndex = -1;
  private int secondaryIndex = -1;

  public ChildContainer(BlockStore store)
    : base(store, StringTable.xjd(-301293170))
  {
    this.children = new ArrayList();
  }

  public int PrimaryIndex() => this.primaryIndex;

  public void SetPrimaryIndex(int value) => this.primaryIndex = value;

  public int SecondaryIndex() => this.secondaryIndex;

  public void SetSecondaryIndex(int value) => this.secondaryIndex = value;

  /// <summary>
  /// The child is appended to both the ArrayList and the base elements, and the value returned is
  /// whatever AddElement returns.
  /// </summary>
  public int AddChild(ArrayExpression child)
  {
    this.children.Add((object) child);
    return this.AddElement(child);
  }

  /// <summary>
  /// Inserting at the same index in both stores keeps them aligned; an index above the ArrayList
  /// count throws from ArrayList.Insert.
  /// </summary>
  public void InsertChild(int index, ArrayExpression child)
  {
    this.children.Insert(index, (object) child);
    this.InsertElement(index, child);
  }

  public ArrayList GetChildren() => this.children;
}
