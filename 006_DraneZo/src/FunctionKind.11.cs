/// <summary>
/// Tells ordinary, async, generator and async generator functions apart; Normal is zero, so it is
/// the default value.
/// </summary>
internal enum FunctionKind
{
  Normal = 0,
  Async,
  Generator,
  AsyncGenerator,
}
