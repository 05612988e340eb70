/*
 * Contract for types that write themselves to a BinaryWriter and read back from a BinaryReader, so
 * Read must consume values in the order Write emits them.
 */
using System.IO;

internal interface IBinarySerializable
{
    void Read(BinaryReader reader);
    void Write(BinaryWriter writer);
}
