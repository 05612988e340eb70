/// <summary>
/// Writes gray-plus-alpha byte pairs for a w by h block of four-byte pixels; input rows sit esqg
/// bytes apart, output rows gy bytes apart.
/// </summary>
internal sealed class CmykToRgbConverter4 : PixelConverterBase {
    public CmykToRgbConverter4() {
    }
    protected override void ConvertPixels(byte[] cmyk, int x, int y, int w, int h, byte[] gray, int gx, int gy) {
        for (int j = 0; j < h; ++j) {
            int index = x + esqg * j;
            int gp = j * gy + gx;
            int localIndex = index;
            for (int i = 0; i < w; ++i) {
                // The inversion here cancels in the formulas below: red is byte one times byte
                // four over 255, so bytes 255,0,0,255 give gray 54.
                double c = 1 - cmyk[localIndex++] / 255.0;
                double m = 1 - cmyk[localIndex++] / 255.0;
                double yy = 1 - cmyk[localIndex++] / 255.0;
                double k = 1 - cmyk[localIndex++] / 255.0;

                double r = System.Math.Max(0, System.Math.Min(255, 255 * (1 - c) * (1 - k)));
                double g = System.Math.Max(0, System.Math.Min(255, 255 * (1 - m) * (1 - k)));
                double b = System.Math.Max(0, System.Math.Min(255, 255 * (1 - yy) * (1 - k)));
                
                gray[gp++] = (byte)(0.2126 * r + 0.7152 * g + 0.0722 * b);
                gray[gp++] = 255;
            }
        }
    }
}
