/// <summary>
/// Holds a generic delegate that takes one argument and returns nothing.
/// </summary>
internal static class IteratorStates
{
  internal delegate void ItemAction<T0>(T0 p0);
}
