/*
 * Turns a bitmap into one bit per pixel by comparing the sum of the first three bytes of each
 * 32-bit pixel with 500. Snapshot first brings the source to 32bpp ARGB and captures its pixels,
 * and then PackRows writes one bit per pixel, starting each row on a byte boundary. GetBitmapBytes
 * sets a bit for each dark pixel in a tightly packed buffer, while ThresholdBitmap sets bits for
 * light pixels and writes them into a new 1bpp bitmap. The invert flag is instance state that each
 * public call sets and PackRow reads.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


internal sealed class MonochromeConverter
{
    private bool invert;
    public byte[] GetBitmapBytes(System.Drawing.Bitmap source)
    {
        invert = false;
        BitmapSnapshot snapshot = Snapshot(source);
        // Bytes per row, rounded up: a width of 10 gives 1 + 1 = 2.
        int stride = snapshot.GetWidth() / 8 + ((snapshot.GetWidth() % 8 > 0) ? 1 : 0);
        return PackRows(snapshot, stride);
    }
    public Bitmap ThresholdBitmap(System.Drawing.Bitmap source)
    {
        // Sets the shared flag; GetBitmapBytes clears it again before packing, so only this
        // call uses the inverted test.
        invert = true;
        BitmapSnapshot snapshot = Snapshot(source);
        Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
        result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
        System.Drawing.Imaging.BitmapData data = result.LockBits(new System.Drawing.Rectangle(0, 0, result.Width, result.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
        // Uses the locked bitmap's own stride, so each packed row starts where that bitmap's row
        // begins in memory.
        byte[] bytes = PackRows(snapshot, data.Stride);
        Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
        result.UnlockBits(data);
        return result;
    }
    private byte[] PackRows(BitmapSnapshot snapshot, int stride)
    {
        // The buffer starts zeroed, so pixels that set no bit, and any row padding, stay 0.
        byte[] bytes = new byte[stride * snapshot.GetHeight()];
        BitStreamWriter2 writer = new BitStreamWriter2(bytes);
        for (int row = 0; row < snapshot.GetHeight(); ++row)
        {
            int offset = row * snapshot.GetStride();
            writer.SetPosition(row * stride);
            PackRow(snapshot, writer, offset);
        }
        writer.FlushPartial();
        return bytes;
    }
    private void PackRow(BitmapSnapshot snapshot, BitStreamWriter2 writer, int offset)
    {
        int column = 0;
        while (column < snapshot.GetWidth())
        {
            // Sums the bytes at offsets 0 to 2 of each 4-byte pixel.
            var sum = snapshot.GetPixels()[offset + 0] + snapshot.GetPixels()[offset + 1] + snapshot.GetPixels()[offset + 2];
            // The sum runs from 0 to 765, and exactly 500 sets no bit in either mode; a pixel with
            // bytes 200, 200, 200 sums to 600 and sets a bit only when inverted.
            if ((invert && sum > 500) || (!invert && sum < 500))
            {
                writer.AccumulateMask();
            }
            writer.AdvanceBit();
            offset += 4;
            ++column;
        }
    }
    /// <summary>
    /// The caller's bitmap is not disposed here; only a converted copy made for a different pixel
    /// format is, in the finally block, after the snapshot has been taken and the bits unlocked.
    /// </summary>
    private static BitmapSnapshot Snapshot(Bitmap source)
    {
        Bitmap bitmap = null;
        try
        {
            if (source.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                bitmap = new Bitmap(source.Width, source.Height,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // Resolution is copied only when both values are above 0.1.
                if (0.1F < source.HorizontalResolution && 0.1F < source.VerticalResolution)
                {
                    bitmap.SetResolution(source.HorizontalResolution,source.VerticalResolution);
                }
                Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
                try
                {
                    graphics.DrawImageUnscaled(source,0,0);
                }
                finally
                {
                    if (graphics != null)
                        ((System.IDisposable)graphics).Dispose();
                }
            }
            else
            {
                bitmap = source;
            }
            System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),System.Drawing.Imaging.ImageLockMode.ReadOnly,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            BitmapSnapshot snapshot = new BitmapSnapshot(data);
            bitmap.UnlockBits(data);
            return snapshot;
        }
        finally
        {
            if ((object)bitmap != (object)source && (object)bitmap != null)
            {
                bitmap.Dispose();
            }
        }
    }
}
