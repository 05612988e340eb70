/// <summary>
/// Abstract base that declares only a protected parameterless constructor and no members.
/// </summary>
internal abstract class ElementBase2
{
	protected ElementBase2()
	{
	}
}
