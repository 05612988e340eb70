/// <summary>
/// Holds an owner container, a title, a subtitle and a kind behind unchecked get and set pairs. The
/// parameterless constructor sets the default kind, and the three-argument one chains to it first.
/// </summary>
internal sealed class ItemDescriptor2
{
	private Container owner;

	private string title;

	private string subtitle;

	private ItemKind kind;

	public ItemDescriptor2()
	{
		SetKind(default(ItemKind));
	}

	public ItemDescriptor2(Container owner, string title, string subtitle)
		: this()
	{
		SetOwner(owner);
		SetTitle(title);
		SetSubtitle(subtitle);
	}

	public Container GetOwner()
	{
		return owner;
	}

	public void SetOwner(Container A_0)
	{
		owner = A_0;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string A_0)
	{
		title = A_0;
	}

	public string GetSubtitle()
	{
		return subtitle;
	}

	public void SetSubtitle(string A_0)
	{
		subtitle = A_0;
	}

	public ItemKind GetKind()
	{
		return kind;
	}

	public void SetKind(ItemKind A_0)
	{
		kind = A_0;
	}
}
