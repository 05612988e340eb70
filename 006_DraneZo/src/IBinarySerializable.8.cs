using System.IO;

/// <summary>
/// Represent object that contains binary data.
/// </summary>
internal interface IBinarySerializable
{
    /// <summary>
    /// For a round trip, Read has to consume fields in the same order and form that Write emits
    /// them.
    /// </summary>
    void Read(BinaryReader reader);
    void Write(BinaryWriter writer);
}
