/// <summary>
/// Takes items in IDataBatch batches, with T0 constrained to IConsumable.
/// </summary>
internal interface IConsumer<T0> where T0 : IConsumable
{
  void Consume(IDataBatch<T0> value);
}
