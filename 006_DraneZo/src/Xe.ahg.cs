/*
 * Indexed 8-bit image tile with a three-entry palette scheme: index 0 is transparent, index 1
 * holds the object color and index 2 the background. The constructor fills the palette, SetWidth
 * scales the alpha of entries 1 and 2, and the pixel callback stores each data byte plus one, so
 * source values 0 and 1 land on entries 1 and 2.
 */
using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// Paletted image tile whose opacity is applied through its palette.
/// </summary>
internal sealed class PalettedImageTile : ImageBase2, IStrokeWidthSetter
{
    #region Constructors

    public PalettedImageTile(TileInfo info, int width, int height, int bitsPerComponent, IReaderSource source, IMeasurementSource measurement, IIndexSource indexSource, double scaleX, double scaleY)
        : base(info, width, height, bitsPerComponent, PixelFormat.Format8bppIndexed, source, measurement, indexSource, scaleX, scaleY)
    {
        // Image.Palette returns a copy, so edits only take effect once the palette is assigned
        // back to the image.
        ColorPalette bmpPal = ((Image)__naf352a555f45ef6dce3b35fe()).Palette;
        bmpPal.Entries[0] = System.Drawing.Color.FromArgb(0, 0, 0, 0);
        // When dwte is set, entry 1 is opaque black and entry 2 is transparent. Otherwise both
        // colors come from awky.
        if (dwte)
        {
            bmpPal.Entries[1] = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            bmpPal.Entries[2] = System.Drawing.Color.FromArgb(0, 0, 0, 0);
        }
        else
        {
            System.Drawing.Color background;
            System.Drawing.Color objectsColor;

            awky(info, out objectsColor, out background);
            bmpPal.Entries[1] = objectsColor;
            bmpPal.Entries[2] = background;
        }

        ((Image)__naf352a555f45ef6dce3b35fe()).Palette = bmpPal;

        // A default palette is supplied only when none exists.
        if (akfb == null)
        {
            akfb = new DefaultPalette();
        }

        akfn = new byte[1];
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Applies the opacity to the palette entries.
    /// </summary>
    /// <param name="opacity">Opacity from 0 to 1</param>
    public void SetWidth(float opacity)
    {
        // dwua is set before the palette changes.
        dwua = true;

        ColorPalette bmpPal = ((Image)__naf352a555f45ef6dce3b35fe()).Palette;
        // Alpha is opacity times 255, truncated, with the color kept: 0.5 gives 127. Values
        // outside 0 to 1 make FromArgb throw.
        bmpPal.Entries[1] = System.Drawing.Color.FromArgb((int)(opacity * 255f), ((Image)__naf352a555f45ef6dce3b35fe()).Palette.Entries[1].R, ((Image)__naf352a555f45ef6dce3b35fe()).Palette.Entries[1].G, ((Image)__naf352a555f45ef6dce3b35fe()).Palette.Entries[1].B);
        // With dwte set, entry 2 stays fully transparent.
        if (!dwte)
        {
            bmpPal.Entries[2] = System.Drawing.Color.FromArgb((int)(opacity * 255f), ((Image)__naf352a555f45ef6dce3b35fe()).Palette.Entries[2].R, ((Image)__naf352a555f45ef6dce3b35fe()).Palette.Entries[2].G, ((Image)__naf352a555f45ef6dce3b35fe()).Palette.Entries[2].B);
        }

        // Apply color palette
        ((Image)__naf352a555f45ef6dce3b35fe()).Palette = bmpPal;
    }

    #endregion

    protected override void __nfac9ff6d4cb790d4587690b8(int index, byte flags, byte[] data)
    {
        // The byte cast wraps around, so a data value of 255 becomes index 0. dwud counts the
        // pixels written.
        dwtl[index] = (byte)(data[0] + 1);
        dwud++;
    }
}
