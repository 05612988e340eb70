/// <summary>
/// Immutable container holding three values of independent types.
/// </summary>
internal sealed class StateTuple<T0, T1, T2>
{
	public readonly T0 First;

	public readonly T1 Second;

	public readonly T2 Third;

	public StateTuple(T0 f0, T1 f1, T2 f2)
	{
		First = f0;
		Second = f1;
		Third = f2;
	}
}
