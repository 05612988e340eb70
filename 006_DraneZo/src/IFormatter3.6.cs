/// <summary>
/// Formats, parses, serializes and deserializes through an ISerializer, and describes a range given
/// by a start and a length.
/// </summary>
internal interface IFormatter3
{
    void Format(ISerializer serializer);
    void Parse(ISerializer serializer);
    void Serialize(ISerializer serializer);
    void Deserialize(ISerializer serializer);
    string Describe(int start, int length);
}
