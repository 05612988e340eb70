/*
 * Base for resource holders tagged with a NodeKind10 value. Dispose uses the tag to clear the
 * items of the matching subclass; other kinds are left untouched.
 */
using System.Diagnostics.CodeAnalysis;
internal abstract class ResourceHolder4 : ResourceBase2
{
	private NodeKind10 kind;

	internal ResourceHolder4(NodeKind10 kind)
		: base(NodeKind13.ResourceHolder)
	{
		this.kind = kind;
	}

	internal NodeKind10 GetKind()
	{
		NodeKind10 result = kind;
		return result;
	}

	public override void Dispose()
	{
		// The cast relies on the constructor's kind matching the real subclass; if they do not
		// match, the cast throws InvalidCastException.
		switch (kind)
		{
		case NodeKind10.IntList:
			((IntListNode)this).GetItems().Clear();
			return;
		case NodeKind10.Snapshot:
			((ListSnapshot)this).GetValues().Clear();
			return;
		}
	}

	internal virtual ResourceBase2 GetContainer()
	{
		return null;
	}
}
