/// <summary>
/// Returns its payload as an object; SetPayload takes a value receiver rather than that object.
/// </summary>
internal interface IPayloadHolder {
object GetPayload();
void SetPayload(IValueReceiver receiver);
}
