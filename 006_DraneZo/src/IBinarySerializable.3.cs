/*
 * Contract for types that read and write themselves through a BinaryReader and BinaryWriter.
 */
using System.IO;
internal interface IBinarySerializable
{
    void Read(BinaryReader reader);
    void Write(BinaryWriter writer);
}
