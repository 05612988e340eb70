/// <summary>
/// Builds an 8-bit indexed bitmap whose palette keeps entry 0 transparent and uses entries 1 and 2
/// for a foreground and a background colour. FillRow shifts source values past entry 0, and the
/// opacity setter rewrites the alpha of those two entries.
/// </summary>
internal sealed class PaletteImage : IndexedBitmapBase, IPaletteSource {
    public PaletteImage(ImageSource source, int width, int height, int depth, ImageSettings imageSettings, PixelSettings pixelSettings, RenderSettings renderSettings, double resolutionX, double resolutionY) : base(source, width, height, depth, System.Drawing.Imaging.PixelFormat.Format8bppIndexed, imageSettings, pixelSettings, renderSettings, resolutionX, resolutionY) {
        System.Drawing.Imaging.ColorPalette palette = __neae2947588a5eaf3fce4dc5e().Palette;
        palette.Entries[0] = System.Drawing.Color.FromArgb(0, 0, 0, 0);
        // When fjfi is set, the two colours are fixed to opaque black and transparent black
        // instead of being read from the source by ccax.
        if (fjfi) {
            palette.Entries[1] = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            palette.Entries[2] = System.Drawing.Color.FromArgb(0, 0, 0, 0);
        } else {
            System.Drawing.Color foreground, background;
            ccax(source, out foreground, out background);
            palette.Entries[1] = foreground;
            palette.Entries[2] = background;
        }
        // Palette returns a copy, so the edited entries take effect only once that copy is
        // assigned back to the image.
        __neae2947588a5eaf3fce4dc5e().Palette = palette;
        if (fltp == null) {
            fltp = new PaletteProvider();
        }
        flub = new byte[1];
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void __na06e0b86cecea422c221be3a(float opacity) {
        fjgc = true;
        System.Drawing.Imaging.ColorPalette palette = __neae2947588a5eaf3fce4dc5e().Palette;
        // Alpha is opacity times 255, truncated, so 0.5 gives 127; the RGB values stay as they
        // were.
        palette.Entries[1] = System.Drawing.Color.FromArgb((int)(opacity * 255f), (int)__neae2947588a5eaf3fce4dc5e().Palette.Entries[1].R, (int)__neae2947588a5eaf3fce4dc5e().Palette.Entries[1].G, (int)__neae2947588a5eaf3fce4dc5e().Palette.Entries[1].B);
        if (!fjfi) {
            palette.Entries[2] = System.Drawing.Color.FromArgb((int)(opacity * 255f), (int)__neae2947588a5eaf3fce4dc5e().Palette.Entries[2].R, (int)__neae2947588a5eaf3fce4dc5e().Palette.Entries[2].G, (int)__neae2947588a5eaf3fce4dc5e().Palette.Entries[2].B);
        }
        __neae2947588a5eaf3fce4dc5e().Palette = palette;
    }
    protected override void FillRow(int index, byte value, byte[] source, byte[] target) {
        // Example: a source byte of 0 writes index 1, the foreground entry, and a source byte of
        // 255 wraps to 0.
        target[index] = (byte)(source[0] + 1);
        fjgf++;
    }
}
