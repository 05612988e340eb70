/// <summary>
/// Abstract IRecordFilter over reference types: Get supplies a T0, and Accept tests one.
/// </summary>
internal abstract class ObservableBase<T0> : IRecordFilter<T0> where T0 : class
{
	public abstract T0 Get();

	public abstract bool Accept(T0 p0);
}
