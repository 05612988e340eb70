/// <summary>
/// A sealed type with no state or behaviour beyond its empty constructor.
/// </summary>
internal sealed class EmptyHelper2
{
	public EmptyHelper2 ()
	{
	}
}
