/// <summary>
/// Type-dispatched serializer in which CanHandle gates Deserialize from qx and Serialize to
/// IWriterSink.
/// </summary>
internal interface IDeserializer
{
    bool CanHandle(System.Type type);
    object Deserialize(qx reader, System.Type type);
    void Serialize(IWriterSink writer, object value, System.Type type);
}
