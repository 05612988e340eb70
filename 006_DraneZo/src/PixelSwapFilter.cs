/// <summary>
/// Copies each 3-byte pixel from source to target with its first and third bytes swapped. It counts
/// pixels that are not all 255 and, when masking is on, processes only the pixels the mask allows.
/// </summary>
internal sealed class PixelSwapFilter : PixelFilter
{
    public override void __n189cb4139671ace49625ab89(byte[] source, byte[] target, byte[] mask)
    {
        if (this.feut && this.feva != null)
        {
            for (int i = 0; i < this.__n99718a85617c8a1a5a1c34dc(); i++)
            {
                int offset = i * 3;
                // The mask index is i scaled by feuw and capped at feuv - 1. For example, with
                // feuw 0.5 and feuv 10, pixel 7 reads mask entry 3.
                if (PixelFilter.fevj((this.feuw == 1.0) ? i : System.Math.Min((int)((double)i * this.feuw), this.feuv - 1), mask))
                {
                    this.SwapPixel(offset, source, target);
                }
            }
            return;
        }
        for (int j = 0; j < this.__n99718a85617c8a1a5a1c34dc(); j++)
        {
            int offset = j * 3;
            this.SwapPixel(offset, source, target);
        }
    }

    private void SwapPixel(int offset, byte[] source, byte[] target)
    {
        // All three bytes are read before any write, so source and target may be the same array.
        byte b = source[offset + 2];
        byte b2 = source[offset + 1];
        byte b3 = source[offset];
        if (b != byte.MaxValue || b2 != byte.MaxValue || b3 != byte.MaxValue)
        {
            this.fevi++;
        }
        target[offset + 2] = b3;
        target[offset + 1] = b2;
        target[offset] = b;
    }
}
