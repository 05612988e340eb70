/// <summary>
/// Buffer pool that also gets and sets an fgi holder of its class element type.
/// </summary>
internal interface IGenericHolder<T0> : IBufferPool<T0> where T0 : class
{
	fgi<T0> GetHolder();

	void SetHolder(fgi<T0> prepared);
}
