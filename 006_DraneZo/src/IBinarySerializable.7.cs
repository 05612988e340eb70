/*
 * Pairs Read and Write over BinaryReader and BinaryWriter, so an implementation must read values
 * in the same order it writes them.
 */
using System.IO;

internal interface IBinarySerializable
{
    void Read(BinaryReader reader);

    void Write(BinaryWriter writer);
}
