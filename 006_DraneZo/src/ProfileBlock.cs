/*
 * Base for blocks read from a big-endian table, classed as simple or composite. Both constructors
 * read the 16-bit value at position 0 as a base offset, or use 0 when the reader has nothing left.
 * Create asks DetermineKind for the class and builds a SingleBlock or a CompositeGlyph. Process
 * always runs the subclass's Prepare before the base processing, and BuildDescription prints the
 * kind, the base offset and the 16-bit values at positions 2, 4, 6 and 8.
 */
using System.Text;

internal abstract class ProfileBlock : BaseBlock
{
    private readonly int baseOffset;
    private readonly ProfileBlock.BlockKind kind;
    protected volatile bool IsCancelled;
    protected object SyncRoot = new object();

    public enum BlockKind
    {
        Simple,
        Composite
    }

    protected ProfileBlock(BigEndianTable iterator, ProfileBlock.BlockKind type)
        : base(iterator)
    {
        this.kind = type;
        // Guards against reading from an empty table; only then does the base offset default to 0.
        if (IntReader.Remaining() == 0)
            this.baseOffset = 0;
        else
            this.baseOffset = IntReader.ReadInt16(0);
    }

    protected ProfileBlock(BigEndianTable iterator, int conCode, int conType, ProfileBlock.BlockKind typecode)
        : base(iterator, conCode, conType)
    {
        this.kind = typecode;
        if (IntReader.Remaining() == 0)
            this.baseOffset = 0;
        else
            this.baseOffset = IntReader.ReadInt16(0);
    }

    internal static ProfileBlock.BlockKind DetermineKind(BigEndianTable iterator, int contourCode, int pointIndex)
    {
        // Index 0 is classed as simple without reading the table.
        if (pointIndex == 0)
            return ProfileBlock.BlockKind.Simple;
        // The sign of the 16-bit value at contourCode decides: 0 or more is simple, so 5 gives
        // Simple and -1 gives Composite.
        if (iterator.ReadInt16(contourCode) >= 0)
        {
            return ProfileBlock.BlockKind.Simple;
        }
        else
        {
            return ProfileBlock.BlockKind.Composite;
        }
    }

    internal static ProfileBlock Create(BlockSource font, BigEndianTable iterator, int contourCode, int pointIndex)
    {
        ProfileBlock.BlockKind typeCode = ProfileBlock.DetermineKind(iterator, contourCode, pointIndex);
        // Every kind other than Simple falls through to CompositeGlyph.
        if (typeCode == ProfileBlock.BlockKind.Simple)
        {
            {
                return new SingleBlock(iterator, contourCode, pointIndex);
            }
        }
        {
            return new CompositeGlyph(iterator, contourCode, pointIndex);
        }
    }

    public override int Process()
    {
        // Prepare must run first so the subclass is set up before the base processing reads it.
        this.Prepare();
        return base.Process();
    }

    protected abstract void Prepare();

    public ProfileBlock.BlockKind GetKind()
    {
        return this.kind;
    }

    public int GetBaseOffset()
    {
        return this.baseOffset;
    }

    public int ReadValue2()
    {
        return this.IntReader.ReadInt16(2);
    }

    public int ReadValue6()
    {
        return this.IntReader.ReadInt16(6);
    }

    public int ReadValue4()
    {
        return this.IntReader.ReadInt16(4);
    }

    public int ReadValue8()
    {
        return this.IntReader.ReadInt16(8);
    }

    public override string ToString()
    {
        return this.BuildDescription(0);
    }

    public string BuildDescription(int indentation)
    {
        StringBuilder result = new StringBuilder();
        result.Append(this.GetKind());
        result.Append("[");
        result.Append(this.GetBaseOffset());
        result.Append(", ");
        result.Append(this.ReadValue2());
        result.Append(", ");
        result.Append(this.ReadValue4());
        result.Append(", ");
        result.Append(this.ReadValue6());
        result.Append(", ");
        result.Append(this.ReadValue8());
        result.Append(']');
        // Each description ends with a newline, so several can be joined one per line.
        result.Append('\n');
        return result.ToString();
    }

    public abstract int ComputeLength();

    public abstract BigEndianTable GetSource();
}
