/*
 * Gives binary records a public read and write entry point that simply forwards to the abstract
 * ReadContent and WriteContent hooks each subclass supplies.
 */
using System.IO;

/// <summary>
/// Base abstract object.
/// </summary>
internal abstract class BinaryRecord10 : IBinarySerializable
{
    protected abstract void ReadContent(BinaryReader reader);
    protected abstract void WriteContent(BinaryWriter writer);

    public void ReadFrom(BinaryReader reader)
    {
        ReadContent(reader);
    }

    public void WriteTo(BinaryWriter writer)
    {
        WriteContent(writer);
    }
}
