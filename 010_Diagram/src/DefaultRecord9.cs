/// <summary>
/// A preset LabeledIntToken with fixed constructor arguments and no members of its own.
/// </summary>
internal sealed class DefaultRecord9 : LabeledIntToken
{
	public DefaultRecord9() : base(8, pt.gpa(-231465451), 1073741933)
	{
	}
}
