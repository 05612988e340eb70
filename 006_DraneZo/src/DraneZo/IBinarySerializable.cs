/*
 * Contract for round-tripping an object through a BinaryReader and a BinaryWriter.
 */
using System.IO;

#pragma warning disable 1591

namespace DraneZo;

internal interface IBinarySerializable
{
    void Read(BinaryReader reader);

    void Write(BinaryWriter writer);
}
