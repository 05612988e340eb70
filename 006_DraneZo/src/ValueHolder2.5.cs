/// <summary>
/// Exposes one untyped object through Value.
/// </summary>
internal interface ValueHolder2
{
	object Value();
}
