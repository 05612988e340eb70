/// <summary>
/// Turns an object into a string and describes itself through SerializerInfo.
/// </summary>
internal interface ISerializer
{
    string Serialize(object value);

    SerializerInfo GetSerializerInfo();
}
