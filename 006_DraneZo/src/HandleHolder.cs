/// <summary>
/// Sealed class holding a single WeakHandlePair in a public mutable field.
/// </summary>
internal sealed class HandleHolder
{
	public WeakHandlePair Pair;
}
