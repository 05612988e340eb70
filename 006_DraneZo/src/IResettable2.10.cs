/// <summary>
/// Single Reset method, taking no arguments and returning nothing.
/// </summary>
internal interface IResettable2
{
  void Reset();
}
