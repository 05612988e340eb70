/// <summary>
/// Collects items from a stream into a buffer until an end marker arrives, then replays them and
/// gives the result to the parent node. While replaying, CollectResult wraps each buffered item and
/// runs it between BeginRecording and EndRecording. The result returned is whatever AddFragment
/// last stored.
/// </summary>
internal sealed class ItemCollector2 : StyleNode
{
	private bool collecting;

	private StyledElement3 result;

	private ElementCollection4 items;

	public ItemCollector2() : base(StyleNode.CurrentNode())
	{
		collecting = true;
		items = new ElementCollection4();
	}

	/// <summary>
	/// Returns true only when the item was buffered. After an end marker, collecting stays false,
	/// so later items are not taken.
	/// </summary>
	public override bool CanReject(Pair6 item)
	{
		bool taken = false;
		if (!(item is EndMarker))
		{
			if (collecting)
			{
				items.Add(item);
				taken = true;
			}
		}
		else if (IsRecording())
		{
			collecting = false;
			// Handled only while IsRecording is true; otherwise the end marker is ignored and
			// collecting continues.
			GetParent().AddDrawable(CollectResult(items));
		}
		return taken;
	}

	protected override void AddFragment()
	{
		result = Render();
	}

	public override void AddDrawable(Node5 node)
	{
		GraphicsPath2 path = node as GraphicsPath2;
		if (path != null)
		{
			// Graphics paths get this node's fill before normal handling.
			ApplyFillTo(path);
		}
		base.AddDrawable(node);
	}

	public StyledElement3 CollectResult(ElementCollection4 collected)
	{
		BeginRecording();
		foreach (Pair6 entry in collected)
		{
			GuardedOperation operation = WrapperFactory3.CreateWrapper(entry);
			// Items the factory cannot wrap are skipped. Wrapped ones run only if CanExecute
			// allows.
			if (operation == null)
			{
				continue;
			}
			if (operation.CanExecute())
			{
				operation.Run();
			}
		}
		EndRecording();
		return result;
	}
}
