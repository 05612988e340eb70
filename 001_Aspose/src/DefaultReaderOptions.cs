/// <summary>
/// Returns one shared SheetFlags whose IsHidden is reset per node by name, so each call overwrites
/// the previous result.
/// </summary>
internal sealed class DefaultReaderOptions : NodeFilter
{
	private SheetFlags options = null;

	public DefaultReaderOptions()
	{
		options = new SheetFlags();
	}
	public SheetFlags ResolveOptions(Node node)
	{
		if (node.Name == StringTable.Get(-301371552))
		{
			options.IsHidden = true;
		}
		else
		{
			options.IsHidden = false;
		}
		return options;
	}
}
