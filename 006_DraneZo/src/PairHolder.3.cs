/// <summary>
/// Mutable wrapper holding one WeakPair reference in a public field.
/// </summary>
internal sealed class PairHolder {
	public WeakPair Pair;
}
