/*
 * Holds four integers and serializes them through the BinaryRecord10 read and write hooks as four
 * little-endian Int32 values (16 bytes), in the order top, bottom, right, depth.
 */
using System.IO;

internal sealed class ParseStateRecord : BinaryRecord10
{
    int depth;
    int top;
    int right;
    int bottom;
    internal int GetDepth() { return this.depth; }
    internal void SetDepth(int value) { this.depth = value; }
    internal int GetTop() { return this.top; }
    internal void SetTop(int value) { this.top = value; }
    internal int GetRight() { return this.right; }
    internal void SetRight(int value) { this.right = value; }
    internal int GetBottom() { return this.bottom; }
    internal void SetBottom(int value) { this.bottom = value; }

    /// <summary>
    /// The stream order differs from the declaration order; ReadContent and WriteContent must keep
    /// the same order, or values land in the wrong fields.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        SetTop(reader.ReadInt32());
        SetBottom(reader.ReadInt32());
        SetRight(reader.ReadInt32());
        SetDepth(reader.ReadInt32());
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetTop());
        writer.Write(GetBottom());
        writer.Write(GetRight());
        writer.Write(GetDepth());
    }
}
