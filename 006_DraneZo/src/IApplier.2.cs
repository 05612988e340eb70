/// <summary>
/// Contract with a single Apply method that takes an IMessageBus.
/// </summary>
internal interface IApplier
{
	void Apply(IMessageBus p0);
}
