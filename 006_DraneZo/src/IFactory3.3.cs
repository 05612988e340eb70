/// <summary>
/// Creates T0 instances and tests a given T0 through Contains.
/// </summary>
internal interface IFactory3<T0> where T0 : class
{
	T0 Create();

	bool Contains(T0 p0);
}
