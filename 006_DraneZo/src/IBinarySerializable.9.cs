/*
 * Reads state from a BinaryReader and writes it to a BinaryWriter through paired calls.
 */
using System.Resources;

internal interface IBinarySerializable
{
    void Read(System.IO.BinaryReader reader);
    void Write(System.IO.BinaryWriter writer);
}
