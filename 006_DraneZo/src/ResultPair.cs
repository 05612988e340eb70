/// <summary>
/// Two untyped object slots plus a count; value types stored in them are boxed.
/// </summary>
internal sealed class ResultPair
{
	public object First;
	public object Second;
	public int Count;
}
