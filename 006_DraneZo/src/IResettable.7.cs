/// <summary>
/// Offers a Reset method; the type parameter T must be a reference type.
/// </summary>
internal interface IResettable<T> where T : class
{
  void Reset();
}
