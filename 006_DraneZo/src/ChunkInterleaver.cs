using System;

internal sealed class ChunkInterleaver : BlockFormat
{
    public static int Interleave(IImageSettings settings, byte[] data, int count, CopyOptions options)
    {
        return InterleaveBlocks(settings, data, 0, count, options);
    }

    /// <summary>
    /// GetPosition() acts as the unpadded row length, and rows in data are padded to a multiple of
    /// Alignment. Both branches return the clamped count, not the stored length.
    /// </summary>
    public static int InterleaveBlocks(IImageSettings settings, byte[] data, int offset, int count, CopyOptions options)
    {
        // An offset equal to the length passes and clamps count to 0.
        if (offset > data.Length)
        {
            throw new ArgumentException(StringTable.GetString(-701811762));
        }

        if (offset + count > data.Length)
        {
            count = data.Length - offset;
        }

        // Example: a 10-byte row with Alignment 4 gives 10 % 4 = 2, so padding is 2 and the padded
        // row is 12.
        int padding = settings.GetPosition() % BlockFormat.Alignment;
        if (padding > 0)
        {
            padding = BlockFormat.Alignment - padding;
        }

        // With RowCount 3, that row needs at least 36 bytes of data, and the stripped result holds
        // 30.
        if ((settings.GetPosition() + padding) * BlockFormat.RowCount > data.Length)
        {
            string[] parts = new string[10];
            parts[0] = StringTable.GetString(-701811784);
            parts[1] = data.Length.ToString();
            parts[2] = StringTable.GetString(-701811813);
            parts[3] = settings.GetPosition().ToString();
            parts[4] = StringTable.GetString(-701811852);
            parts[5] = BlockFormat.RowCount.ToString();
            parts[6] = StringTable.GetString(-701811874);
            parts[7] = BlockFormat.Alignment.ToString();
            parts[8] = StringTable.GetString(-701811935);
            parts[9] = padding.ToString();
            throw new ArgumentException(string.Concat(parts));
        }

        if (padding > 0)
        {
            byte[] rows = new byte[settings.GetPosition() * BlockFormat.RowCount];
            int target = 0;
            int source = offset;
            // Each pass copies one row and skips its padding bytes.
            while (target < rows.Length && source + settings.GetPosition() <= offset + count)
            {
                Array.Copy(data, source, rows, target, settings.GetPosition());
                target += settings.GetPosition();
                source += settings.GetPosition() + padding;
            }

            // Settings gets its own array, so later writes to data do not reach it.
            byte[] copy = new byte[rows.Length];
            Array.Copy(rows, copy, rows.Length);
            settings.SetState(new TransformInput(settings, copy));
        }
        else
        {
            byte[] buffer = new byte[count];
            ArrayFiller.Fill(buffer, 0, buffer.Length, (byte)0);
            Array.Copy(data, offset, buffer, 0, count);
            byte[] copy = new byte[buffer.Length];
            Array.Copy(buffer, copy, buffer.Length);
            settings.SetState(new TransformInput(settings, copy));
        }

        return count;
    }
}
