/*
 * Stream filter that wraps a stream in a cbx whose mode, from ag, is chosen by UpdateMode, and
 * that writes its settings through a StringTableWriter. The setters record values and mark them as
 * set; both Apply overloads call UpdateMode first, so the mode reflects the latest settings.
 */
using System.IO;

internal sealed class CompressionTransform : StreamFilter
{
    /// <summary>
    /// Stays ag.Default until some setting is made, and Default differs from Standard, so an
    /// untouched instance still takes the five-argument cbx path with the default sizes.
    /// </summary>
    private ag flags1 = ag.Default;
    private int windowSize = 1;
    private int blockSize = 1;
    private int bufferSize = 8;
    private bool windowSizeSet = false;
    private bool blockSizeSet = false;
    private bool bufferSizeSet = false;
    private bool useHeader = false;
    private bool useHeaderSet = false;

    public CompressionTransform()
        : base()
    {
    }

    internal override Stream Apply(Stream stream)
    {
        this.UpdateMode();

        if (flags1 != ag.Standard)
        {
            return new cbx(stream, flags1, windowSize, blockSize, bufferSize);
        }
        else
        {
            return new cbx(stream);
        }
    }

    internal override void Apply(StringTableWriter writer)
    {

        this.UpdateMode();

        writer.mov(StringTable.GetString2(-231354581), StringTable.GetString2(-231355406));

        if (flags1 != ag.Standard)
        {
            writer.mos(StringTable.GetString2(-231355453));
            writer.mow();
            writer.mos(StringTable.GetString2(-231355474), (int)(flags1));

            // Only sizes that were set explicitly are written, after the mode value.
            if (windowSizeSet)
            {
                writer.mos(StringTable.GetString2(-231355457), windowSize);
            }

            if (blockSizeSet)
            {
                writer.mos(StringTable.GetString2(-231355609), blockSize);
            }

            if (bufferSizeSet)
            {
                writer.mos(StringTable.GetString2(-231355507), bufferSize);
            }

            writer.mox();
        }
    }

    private void UpdateMode()
    {
        // Any explicit setting recomputes the mode from useHeader and windowSize: with useHeader,
        // a window of 3 or more gives ECMA376RC4; without it, ECMA376Aes; a window below 3 gives
        // Standard either way. Example: SetWindowSize(4) alone yields ECMA376Aes.
        if (useHeaderSet || windowSizeSet || bufferSizeSet || blockSizeSet)
        {
            if (useHeader)
            {
                if (windowSize >= 3)
                {
                    flags1 = ag.ECMA376RC4;
                }
                else
                {
                    flags1 = ag.Standard;
                }
            }
            else
            {
                if (windowSize >= 3)
                {
                    flags1 = ag.ECMA376Aes;
                }
                else
                {
                    flags1 = ag.Standard;
                }
            }
        }
    }

    internal int GetWindowSize()
    {
        return windowSize;
    }

    internal void SetWindowSize(int value)
    {
        // Passing the default 1 is ignored and does not mark the size as set, so it neither
        // triggers a mode change nor gets written out.
        if (value != 1)
        {
            windowSize = value;
            windowSizeSet = true;
        }
    }

    internal int GetBlockSize()
    {
        return blockSize;
    }

    internal void SetBlockSize(int value)
    {
        if (value != 1)
        {
            blockSize = value;
            blockSizeSet = true;
        }
    }

    internal int GetBufferSize()
    {
        return bufferSize;
    }

    internal void SetBufferSize(int value)
    {
        // The same holds for the buffer size, whose default is 8.
        if (value != 8)
        {
            bufferSize = value;
            bufferSizeSet = true;
        }
    }

    public void SetUseHeader(bool value)
    {
        // Unlike the size setters, this marks the flag as set for any value, false included.
        this.useHeader = value;
        this.useHeaderSet = true;
    }
}
