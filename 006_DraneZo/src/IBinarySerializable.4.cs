/*
 * Reads an object's state from a BinaryReader and writes it to a BinaryWriter.
 */
using System.IO;

internal interface IBinarySerializable
{
    void ReadFrom(BinaryReader reader);
    void WriteTo(BinaryWriter writer);
}
