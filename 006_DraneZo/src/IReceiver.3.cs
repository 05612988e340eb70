/// <summary>
/// Takes one ReceivedItem per Receive call.
/// </summary>
internal interface IReceiver
{
  void Receive(ReceivedItem p0);
}
