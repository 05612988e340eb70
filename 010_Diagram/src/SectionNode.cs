using System;

/// <summary>
/// A node that has an index and, depending on its kind, a unique name.
/// </summary>
internal abstract class SectionNode
{
	protected BlockContext sheet;

	/// <summary>
	/// The unique name of this node.
	/// </summary>
	protected string cachedName;

	private readonly int index;

	/// <summary>
	/// The index is taken from the drawing once, at construction, so each node keeps the value
	/// current when it was created.
	/// </summary>
	protected SectionNode(BlockContext drawing)
	{
		this.sheet = drawing;
		this.index = drawing.sxi();
		// The name is built only for nodes with a kind; nodes of kind None keep a null cached
		// name.
		if (HasKind())
		{
			cachedName = BuildName();
		}
	}

	internal BlockContext GetSheet()
	{
		return sheet;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal string GetIndexKey()
	{
		return index + StringTable.GetString2(-231356641);
	}

	/// <summary>
	/// whether the node has a kind.
	/// </summary>
	internal bool HasKind()
	{
		return !(GetKind() == ResourceKind.None);
	}

	internal string GetCachedName()
	{
		return cachedName;
	}

	/// <returns> the index type </returns>
	internal virtual ResourceKind GetKind()
	{
		return ResourceKind.None;
	}

	/// <returns> Returns the unique object id. </returns>
	protected virtual string BuildName()
	{
		// Building a name for a node without a kind is an error rather than an empty result.
		if (!HasKind())
		{
			throw new InvalidOperationException(StringTable.GetString2(-231356654));
		}

		if (cachedName != null)
		{
			return cachedName;
		}

		// The number is one more than the count of resources of this kind already present, so the
		// first node of a kind gets 1.
		return string.Format(StringTable.GetString2(-231418400), PdfResourceManager.GetResourcePrefix(GetKind()), sheet.sxk().CountResources(GetKind()) + 1);
	}

	protected ByteEncoder GetRow()
	{
		// Returns null when the flag on the drawing is off, so callers must handle a missing row.
		if (!sheet.sxj().rsf())
		{
			return null;
		}

		return sheet.sxs().rki(GetIndex(), 0);
	}

	[ConditionalWriteAttribute(true)]
	public abstract void Write(StringTableWriter writer);
}
