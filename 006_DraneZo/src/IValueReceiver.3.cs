/*
 * Single-method receiver that accepts one object value per Receive call.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IValueReceiver
{
  void Receive(object value);
}
