/// <summary>
/// Composite state that holds up to two child frames. It closes itself once and closes its children
/// against those of a matching state of the same kind.
/// </summary>
internal sealed class PairedReferenceNode : RegisteredState
{
	internal Frame2 FirstChild;

	internal Frame2 SecondChild;

	internal string Description = string.Empty;

	internal string Label = StringTable.Get(-301353503);

	internal PairedReferenceNode()
		: base(ItemKind.PairedReference)
	{
	}

	/// <summary>
	/// Setting the flag only once makes repeated calls harmless.
	/// </summary>
	internal override void Close(Context3 context)
	{
		if (Closed)
		{
			return;
		}
		Closed = true;
	}

	internal override void Close(RegisteredState other, bool recursive)
	{
		// Other states of a different kind are ignored, and each child closes against the child in
		// the same position.
		if (other == null || other.State != ItemKind.PairedReference)
		{
			return;
		}
		PairedReferenceNode node = other as PairedReferenceNode;
		if (node != null)
		{
			if (FirstChild != null)
			{
				FirstChild.Close(node.FirstChild, recursive);
			}
			if (SecondChild != null)
			{
				SecondChild.Close(node.SecondChild, recursive);
			}
		}
	}

	/// <summary>
	/// Starts closed with a default first frame; the second frame stays null, so Close skips it.
	/// </summary>
	internal static PairedReferenceNode CreateInitialized()
	{
		return new PairedReferenceNode
		{
			Closed = true,
			FirstChild = Frame2.CreateDefault()
		};
	}
}
