/// <summary>
/// Mutable class that wraps a single object in a public field, so that holders share it by
/// reference.
/// </summary>
internal sealed class ObjectBox
{
	public object Value;
}
