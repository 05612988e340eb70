/*
 * Declares reading from a BinaryReader and writing to a BinaryWriter, separate from the
 * framework's System.Runtime.Serialization.ISerializable.
 */
using System.IO;

internal interface ISerializable
{
    void Read(BinaryReader reader);
    void Write(BinaryWriter writer);
}
