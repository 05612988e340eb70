/// <summary>
/// Holds one static method, NoOp, whose body does nothing.
/// </summary>
internal sealed class EmptyHelper2
{
	internal static void NoOp()
	{
	}
}
