/*
 * Wraps another DataNode under a name. Its value is the wrapped node, and setting hidden passes
 * the setting on to that node. Asking for a child yields the wrapped node's child under the same
 * name, or null when this node is hidden or the wrapped node has no child.
 */
namespace com.aspose.cells
{
	internal sealed class NamedNode : DataNode
	{
		internal DataNode Inner;

		internal string Name;

		internal NamedNode(string name, DataNode inner)
		{
			this.Name = name;
			this.Inner = inner;
		}

		internal override ValueKind2 GetKind()
		{
			return ValueKind2.IsObjectAttr;
		}

		internal override object GetValue()
		{
			return this.Inner;
		}

		internal override void SetHidden(bool hidden)
		{
			this.IsHidden = hidden;
			if (this.Inner != null)
			{
				this.Inner.SetHidden(hidden);
			}
		}

		internal override DataNode GetChild()
		{
			if (this.IsHidden)
			{
				return null;
			}
			DataNode child = ((this.Inner == null) ? null : this.Inner.GetChild());
			if (child == null)
			{
				return null;
			}
			// Ordinal carries over. IsHidden is always false at this point, because hidden nodes
			// already returned null.
			return new NamedNode(this.Name, child)
			{
				Ordinal = this.Ordinal,
				IsHidden = this.IsHidden
			};
		}
	}
}
