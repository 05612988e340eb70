/*
 * Serializable element carrying an enabled flag, a description and a TypeNode. Visitors reach it
 * through VisitTypeParameter, and the debugger steps over that dispatch.
 */
using System;

[Serializable]
internal sealed class SavedState : ElementBase5
{
	private bool enabled;

	private string description;

	private TypeNode metadata;

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public TypeNode GetMetadata()
	{
		return metadata;
	}

	public void SetMetadata(TypeNode value)
	{
		metadata = value;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		visitor.VisitTypeParameter(this);
	}
}
