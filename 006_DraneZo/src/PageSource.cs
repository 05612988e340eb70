/// <summary>
/// Keeps the name and command context given at construction in its fields, while its Refresh and
/// Reset steps do nothing.
/// </summary>
internal sealed class PageSource : ICommand
{
	public PageSource(string name, CommandContext context)
	{
		this.cwdp = name;
		this.cwdn = context;
	}

	public override void Refresh(CommandContext context)
	{
		
	}

	public override void Reset()
	{
		
	}
}
