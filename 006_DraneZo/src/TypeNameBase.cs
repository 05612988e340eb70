/// <summary>
/// ToString reports the runtime class's simple name, without its namespace.
/// </summary>
internal abstract class TypeNameBase : BoolExpression<Canvas>
{
	public override string ToString()
	{
		return base.GetType().Name;
	}
}
