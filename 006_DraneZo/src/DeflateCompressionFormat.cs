/*
 * Describes an encoding filter with optional window-bits, memory-level, block-size and strategy
 * parameters: Filter wraps a stream in an LzwEncodingStream, and Apply writes the matching entries
 * to a StreamTableWriter. Both call UpdateLevel first, which derives the level from the
 * parameters, so the stream and the written entries agree on whether parameters are used.
 */
using System;
using System.IO;
///
/// Applies deflate filter to a content
///
internal sealed class DeflateCompressionFormat : StreamFilter5
{
    private bool windowBitsSet = false;
    private bool memoryLevelSet = false;
    private bool blockSizeSet = false;
    private bool rawStrategy = false;
    private bool rawStrategySet = false;
    /// <summary>
    /// The level keeps this initial value until a setter has recorded a change; UpdateLevel only
    /// reassigns it after that.
    /// </summary>
    private CompressionLevel3 level = CompressionLevel3.PngNone;
    private int windowBits = 1;
    private int memoryLevel = 1;
    private int blockSize = 8;

    public DeflateCompressionFormat()
    {
    }
    ///
    /// Creates new stream in order to return deflated chunks of data
    ///
    internal override Stream Filter(Stream a)
    {
        UpdateLevel();
        // With a level other than None the stream receives the level and all three parameters;
        // otherwise its parameterless form is used.
        if (level != CompressionLevel3.None)
            return new LzwEncodingStream(a, level, this.windowBits, this.memoryLevel, this.blockSize);
        return new LzwEncodingStream(a);
    }

    internal override void Apply(StreamTableWriter a)
    {
        UpdateLevel();
        a.WriteNameValue(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290775));
        // Parameter entries are written only with a level other than None, and of those only the
        // ones a setter changed, so default values are left out.
        if (level != CompressionLevel3.None)
        {
            a.WriteRaw(StringDecoder2.GetString(1580290790));
            a.WriteBeginEntry();
            a.WriteNameInteger(StringDecoder2.GetString(1580290803), (Int32)level);
            if (this.windowBitsSet)
                a.WriteNameInteger(StringDecoder2.GetString(1580290690), this.windowBits);
            if (this.memoryLevelSet)
                a.WriteNameInteger(StringDecoder2.GetString(1580290681), this.memoryLevel);
            if (this.blockSizeSet)
                a.WriteNameInteger(StringDecoder2.GetString(1580290704), this.blockSize);
            a.WriteEndArray();
        }
    }
    ///
    /// Updates filter according to the parameters.
    ///
    private void UpdateLevel()
    {
        // Example: SetWindowBits(5) with the raw strategy off gives PngOptimum, with it on
        // PngPaeth; SetWindowBits(2), or setting only memory level or block size so window bits
        // stay 1, gives None.
        if (this.rawStrategySet || this.windowBitsSet || this.blockSizeSet || this.memoryLevelSet)
        {
            if (this.rawStrategy)
            {
                if (this.windowBits >= 3)
                    level = CompressionLevel3.PngPaeth;
                else
                    level = CompressionLevel3.None;
            }
            else
            {
                if (this.windowBits >= 3)
                    level = CompressionLevel3.PngOptimum;
                else
                    level = CompressionLevel3.None;
            }
        }
    }

    internal Int32 GetWindowBits()
    {
        return (this.windowBits);
    }

    internal void SetWindowBits(Int32 a)
    {
        // Passing the default 1 neither changes the value nor marks it as set, so it cannot undo
        // an earlier call.
        if (a != 1)
        {
            this.windowBits = a;
            this.windowBitsSet = true;
        }
    }

    internal Int32 GetMemoryLevel()
    {
        return (this.memoryLevel);
    }

    internal void SetMemoryLevel(Int32 a)
    {
        if (a != 1)
        {
            this.memoryLevel = a;
            this.memoryLevelSet = true;
        }
    }

    internal Int32 GetBlockSize()
    {
        return (this.blockSize);
    }

    internal void SetBlockSize(Int32 a)
    {
        // Same rule as the other setters, with 8 as the default.
        if (a != 8)
        {
            this.blockSize = a;
            this.blockSizeSet = true;
        }
    }

    internal void SetRawStrategy(Boolean a)
    {
        // Unlike the other setters this always marks the strategy as set, even for false, so it
        // alone makes UpdateLevel recompute the level.
        this.rawStrategy = a;
        this.rawStrategySet = true;
    }
}
