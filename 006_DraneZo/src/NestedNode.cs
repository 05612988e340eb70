/*
 * A NodeBase6 linked to an outer node. GetNext returns that parent and HasChildren defers to it.
 * ToString writes the index and display name, then the parent's own text recursively, or a fixed
 * marker when there is no parent.
 */
using System.Text;

internal class NestedNode : NodeBase6
{
  private NodeBase6 parent;

  public NestedNode(ILayoutNode2 schema, NodeBase6 parent)
    : base(schema)
  {
    this.parent = parent;
  }

  public override NodeBase6 GetNext() => parent;

  public override bool HasChildren()
  {
    return parent != null && parent.HasChildren();
  }

  public override string ToString()
  {
    StringBuilder buff = new StringBuilder(StringDecoder2.GetString(1579533608));
    buff.Append(this.GetIndex()).Append('(');
    buff.Append(this.GetDisplayName());
    buff.Append(StringDecoder2.GetString(1580704150));
    if (GetNext() != null)
      buff.Append(GetNext().ToString());
    else
      buff.Append(StringDecoder2.GetString(1580709356));
    buff.Append(')');
    return buff.ToString();
  }
}
