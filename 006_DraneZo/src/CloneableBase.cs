/// <summary>
/// Implements CloneMessage by casting Clone's result to ProtocolMessage; any other result throws
/// InvalidCastException.
/// </summary>
[System.Serializable]
internal abstract class CloneableBase : ProtocolMessage {
    public override ProtocolMessage CloneMessage() {
        return (ProtocolMessage)Clone();
    }
}
