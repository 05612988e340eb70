/// <summary>
/// Processes an array of T in one call; T is contravariant and must implement IColorPair.
/// </summary>
internal interface IBatchProcessor<in T> where T : IColorPair
{
  void Process(T[] items);
}
