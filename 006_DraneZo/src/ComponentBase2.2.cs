/*
 * Holds an owner object fixed at construction and three replaceable strings (title, subtitle and
 * caption) behind virtual getters and setters that subclasses may override; each string stays null
 * until it is set.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal abstract class ComponentBase2
{
	protected ComponentBase2(jnp owner)
	{
		this.owner = owner;
	}

	public jnp GetContext()
	{
		return this.owner;
	}

	public virtual string GetTitle()
	{
		return this.title;
	}

	public virtual void SetTitle(string newType)
	{
		this.title = newType;
	}

	public virtual string GetSubtitle()
	{
		return this.subtitle;
	}

	public virtual void SetSubtitle(string newValue)
	{
		this.subtitle = newValue;
	}

	public virtual string GetCaption()
	{
		return this.caption;
	}

	public virtual void SetCaption(string newOwner)
	{
		this.caption = newOwner;
	}

	private readonly jnp owner;

	private string title;

	private string subtitle;

	private string caption;
}
