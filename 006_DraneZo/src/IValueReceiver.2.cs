/// <summary>
/// Takes one untyped value per Receive call.
/// </summary>
interface IValueReceiver {
    void Receive(object value);
}
