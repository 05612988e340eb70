using System.IO;

/// <summary>
/// Read has to consume exactly the fields Write produced, in the same order, for a round trip to
/// work.
/// </summary>
internal interface IBinaryReadWrite
{
    void Read(BinaryReader reader);

    void Write(BinaryWriter writer);
}
