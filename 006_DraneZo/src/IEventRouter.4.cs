/*
 * Raises, subscribes and unsubscribes, all taking the same pair of argument types.
 */
#nullable disable
internal interface IEventRouter
{
  void Raise(
    ctp p0,
    zjj p1);

  void Subscribe(
    ctp p0,
    zjj p1);

  void Unsubscribe(
    ctp p0,
    zjj p1);
}
