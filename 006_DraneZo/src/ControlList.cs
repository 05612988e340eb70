/*
 * Holds a mutable list of ResizableBox children plus an enabled flag that defaults to true.
 * GetChildren returns the live list, not a copy.
 */
using System.Collections.Generic;

internal sealed class ControlList : ControlBase2
{
	internal List<ResizableBox> children = new List<ResizableBox>();

	private bool enabled = true;

	public ControlList()
		: base(BoundsOptions.Default)
	{
	}

	public ControlList(bool enabled)
		: this()
	{
		this.enabled = enabled;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public List<ResizableBox> GetChildren()
	{
		return children;
	}
}
