/// <summary>
/// Receives InputChunk values one at a time through Consume.
/// </summary>
internal interface IConsumer
{
  void Consume(InputChunk p0);
}
