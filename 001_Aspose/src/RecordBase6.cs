/// <summary>
/// Empty abstract base with only a protected parameterless constructor and no members.
/// </summary>
internal abstract class RecordBase6
{
	protected RecordBase6()
	{
	}
}
