/// <summary>
/// Provides one static method whose body is empty.
/// </summary>
internal sealed class EmptyHelper2
{
	internal static void DoNothing()
	{
	}
}
