/// <summary>
/// Serializable action whose GetObjectData adds nothing to the SerializationInfo, so none of its
/// fields are written.
/// </summary>
[System.Serializable]
internal class EmptyPayload : ActionRegistry, System.Runtime.Serialization.ISerializable { 
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
}
