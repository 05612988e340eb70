/// <summary>
/// Accepts an EventSubscriber through its single Register method.
/// </summary>
internal interface IRegistrar
{
  void Register(EventSubscriber p0);
}
