/// <summary>
/// Extends an exception's description with an optional label taken from a scope's owner, appending
/// "/label " only when a label is set.
/// </summary>
internal sealed class LabelledItem : LocatedException
{
	private string label;

	public void AssignFrom(ScopeContext context)
	{
		LoadFrom(context.GetSource().alap().ajwm());
		label = context.GetOwner().caer();
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public override string Describe()
	{
		if (label != null)
		{
			return base.Describe() + "/" + label + " ";
		}
		return base.Describe();
	}
}
