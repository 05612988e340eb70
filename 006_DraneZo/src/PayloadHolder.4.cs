/// <summary>
/// Holds a single untyped payload in a public mutable field.
/// </summary>
sealed class PayloadHolder {
    public object Payload;
}
