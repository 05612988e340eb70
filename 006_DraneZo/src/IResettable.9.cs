/// <summary>
/// Reset-only contract; T0 appears only in its class constraint.
/// </summary>
internal interface IResettable<T0> where T0 : class
{
	void Reset();
}
