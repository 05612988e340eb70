/*
 * Describes a chunk of a ChunkSource by offset and length, with an inverted flag. That flag
 * decides which readers are opened and whether the source-only operations are allowed. The strict
 * reader, header reader and writer go through GetSource, which throws IOException unless the chunk
 * is inverted.
 */
using System.IO;

internal sealed class TypeBase : ObjectBase2
{
    private readonly bool inverted;

    internal TypeBase(int offset, int length, bool inverted, ChunkSource source) : base(offset, length, source)
    {
        this.inverted = inverted;
    }

    public override bool IsInverted()
    {
        return this.inverted;
    }

    /// <summary>
    /// Strict is tested first, so a strict request on a non-inverted chunk throws IOException
    /// instead of falling back to a plain reader.
    /// </summary>
    public override IStreamBase ResolveReader(bool strict, int index)
    {
        if (strict)
        {
            return this.GetSource().OpenStrictReader(index);
        }
        if (!this.inverted)
        {
            return Source.OpenReader(index);
        }
        return Source.OpenInvertedReader(index);
    }

    public override IStreamBase CreateHeaderReader()
    {
        return this.GetSource().OpenHeaderReader();
    }

    public override OutputChunk CreateWriter()
    {
        return this.GetSource().OpenWriter();
    }

    /// <summary>
    /// The slice keeps the same source and inverted flag.
    /// </summary>
    public override OutputChunk Slice(int offset, int length)
    {
        return new TypeBase(offset, length, this.inverted, Source);
    }

    /// <summary>
    /// An IOException from the source is rethrown as DataStateException with the same message.
    /// </summary>
    public override BinaryObject ToTerm()
    {
        try
        {
            return Source.Create(this.GetOffset(), this.GetLength(), this.inverted);
        }
        catch (IOException ex)
        {
            throw new DataStateException(ex.Message);
        }
    }

    private ChunkSource GetSource()
    {
        if (!this.inverted)
        {
            throw new IOException(StringTable.GetString(-301964723));
        }
        return Source;
    }
}
