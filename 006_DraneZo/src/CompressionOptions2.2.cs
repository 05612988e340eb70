/*
 * Holds deflate settings and uses them both to wrap a stream and to record themselves. Wrap and
 * the record writer each start by calling ResolveLevel, which turns the settings that were
 * explicitly set into a compression level. The level therefore reflects only the setters called
 * before either method. Each setter ignores its field's default value, so passing the default
 * never counts as setting it.
 */
using System.IO;

internal sealed class CompressionOptions2 : StreamTransform
{
    internal override Stream Wrap(Stream str)
    {
        this.ResolveLevel();
        // At Plain the wrapper is built without any of the stored tuning values.
        if (this.level != CompressionLevel.Plain)
        {
            return new DeflateWrapper(str, this.level, this.windowBits, this.memoryLevel, this.blockSize);
        }
        return new DeflateWrapper(str);
    }

    internal override void __nd8dcb6e2fef8d83e92e32add(BinaryRecordWriter writer)
    {
        this.ResolveLevel();
        // This pair is always written. The nested group below appears only at a non-Plain level,
        // and it holds the level plus only those parameters whose setter took effect.
        writer.ekvf(StringTable5.Lookup(-845089386), StringTable5.Lookup(-845089219));
        if (this.level != CompressionLevel.Plain)
        {
            writer.ekuz(StringTable5.Lookup(-845089076));
            writer.ekvd();
            writer.ekvf(StringTable5.Lookup(-845089063), (int)this.level);
            if (this.windowBitsSet)
            {
                writer.ekvf(StringTable5.Lookup(-845089048), this.windowBits);
            }
            if (this.memoryLevelSet)
            {
                writer.ekvf(StringTable5.Lookup(-845089197), this.memoryLevel);
            }
            if (this.blockSizeSet)
            {
                writer.ekvf(StringTable5.Lookup(-845089030), this.blockSize);
            }
            writer.ekve();
        }
    }

    private void ResolveLevel()
    {
        // If no setting has been recorded, the level keeps its initial value, Standard. Otherwise
        // windowBits decides: below 3 it gives Plain, and otherwise fastMode chooses Fast or
        // Tuned. For example, SetFastMode(true) alone leaves windowBits at 1 and gives Plain,
        // while WindowBits(15) alone gives Tuned.
        if (this.fastModeSet || this.windowBitsSet || this.blockSizeSet || this.memoryLevelSet)
        {
            if (this.fastMode)
            {
                if (this.windowBits >= 3)
                {
                    this.level = CompressionLevel.Fast;
                    return;
                }
                this.level = CompressionLevel.Plain;
                return;
            }
            else
            {
                if (this.windowBits >= 3)
                {
                    this.level = CompressionLevel.Tuned;
                    return;
                }
                this.level = CompressionLevel.Plain;
            }
        }
    }

    internal int WindowBits()
    {
        CompressionOptions2 options = this;
        return options.windowBits;
    }

    internal void WindowBits(int value)
    {
        // Passing the default value 1 changes nothing and does not mark the field as set.
        // BlockSize treats 8 the same way.
        if (value != 1)
        {
            this.windowBits = value;
            this.windowBitsSet = true;
        }
    }

    internal int MemoryLevel()
    {
        CompressionOptions2 options = this;
        return options.memoryLevel;
    }

    internal void MemoryLevel(int value)
    {
        if (value != 1)
        {
            this.memoryLevel = value;
            this.memoryLevelSet = true;
        }
    }

    internal int BlockSize()
    {
        CompressionOptions2 options = this;
        return options.blockSize;
    }

    internal void BlockSize(int value)
    {
        if (value != 8)
        {
            this.blockSize = value;
            this.blockSizeSet = true;
        }
    }

    public void SetFastMode(bool fast)
    {
        this.fastMode = fast;
        this.fastModeSet = true;
    }

    private CompressionLevel level = CompressionLevel.Standard;

    private bool windowBitsSet;

    private int windowBits = 1;

    private bool memoryLevelSet;

    private int memoryLevel = 1;

    private bool blockSizeSet;

    private int blockSize = 8;

    private bool fastMode;

    private bool fastModeSet;
}
