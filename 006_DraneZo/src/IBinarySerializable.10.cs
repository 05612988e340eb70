/*
 * Reads an object's state from a BinaryReader and writes it to a BinaryWriter; since the streams
 * carry no field markers, Read must consume fields in the order Write emits them.
 */
using System.IO;

interface IBinarySerializable
{
    void Read(BinaryReader reader);
    void Write(BinaryWriter writer);
}
