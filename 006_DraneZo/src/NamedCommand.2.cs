/// <summary>
/// Stores name and target in inherited fields; Apply and Reset do nothing.
/// </summary>
internal sealed class NamedCommand : vbu
{
	public NamedCommand(string name, yes target)
	{
		fkwy = name;
		fkww = target;
	}

	public override void Apply(yes target)
	{
	}

	public override void Reset()
	{
	}
}
