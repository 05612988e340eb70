/// <summary>
/// This provider holds no state and needs no setup.
/// </summary>
internal sealed class EmptyProvider : IHolder
{
	/// <summary>
	/// GetValue always returns default(StateKind), on every call.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public StateKind GetValue() => default(StateKind);
}
