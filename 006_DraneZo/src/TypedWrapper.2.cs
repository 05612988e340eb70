/// <summary>
/// Keeps the owner both as the base's ContentOwner and, typed as T0, in Value.
/// </summary>
internal abstract class TypedWrapper<T0> : OperandBase where T0 : ContentOwner
{
	internal readonly T0 Value;

	protected TypedWrapper(T0 owner)
		: base((ContentOwner)owner)
	{
		Value = owner;
	}
}
