/*
 * Holds a pixel size, a paper size, an orientation and an integer scale factor of 72000/dpi that
 * converts pixels into units of 1/72000 inch. Scaled sizes are computed from the pixel size on
 * each call, and SetPointSize converts back from scaled units. Paper size and orientation are
 * stored and returned unchanged, and ToString prints the scaled size as Resolution and the paper
 * size as Scaling.
 */
using System.Text;
using System.Drawing;

internal sealed class PageLayout4 {
    private int pixelWidth;
    private int pixelHeight;
    private int orientation;
    private double paperWidth;
    private double paperHeight;
    private int scale;

    public PageLayout4(int width, int height, double hRes, double vRes, float dpi) {
        SetPixelSize(width, height);
        SetPaperSize(hRes, vRes);
        // Truncated to int; at 96 dpi the factor is 750, so 100 pixels scale to 75000 and about
        // 1.04 inches follow from dividing by 72000.
        scale = (int)(72000f / dpi);
    }

    /// <summary>
    /// Only the pixel size changes; the scale factor stays the one fixed at construction.
    /// </summary>
    public void SetPixelSize(int width, int height) {
        pixelWidth = width;
        pixelHeight = height;
    }

    /// <summary>
    /// Converts to pixel size by dividing by the scale factor; the result is truncated toward zero.
    /// </summary>
    public void SetPointSize(int hRes, int vRes) {
        pixelWidth = hRes / scale;
        pixelHeight = vRes / scale;
    }

    public void SetPaperSize(double hRes, double vRes) {
        paperWidth = hRes;
        paperHeight = vRes;
    }

    /// <summary>
    /// Uses the same value for width and height.
    /// </summary>
    public void SetPaperSize(double res) {
        SetPaperSize(res, res);
    }

    public void SetOrientation(int value) {
        orientation = value;
    }

    public int GetOrientation() {
        return orientation;
    }

    public int GetPixelWidth() {
        return pixelWidth;
    }

    public int GetPixelHeight() {
        return pixelHeight;
    }

    /// <summary>
    /// The int product can overflow: at 96 dpi (factor 750) widths above 2863311 pixels exceed
    /// int.MaxValue.
    /// </summary>
    public int GetScaledWidth() {
        return pixelWidth * scale;
    }

    public int GetScaledHeight() {
        return pixelHeight * scale;
    }

    public double GetPaperWidth() {
        return paperWidth;
    }

    public double GetPaperHeight() {
        return paperHeight;
    }

    public Size GetScaledSize() {
        return new Size(GetScaledWidth(), GetScaledHeight());
    }

    /// <summary>
    /// At 96 dpi, 960 pixels scale to 720000 units, which divide by 72000 to give 10 inches.
    /// </summary>
    public SizeF GetScaledSizeInches() {
        return new SizeF(GetScaledWidth() / 72000f, GetScaledHeight() / 72000f);
    }

    public Size GetPixelSize() {
        return new Size(GetPixelWidth(), GetPixelHeight());
    }

    /// <summary>
    /// Divides by 72 and then by 1000, the same as dividing by 72000.
    /// </summary>
    private static double ScaleDown(double points) {
        return points / 72.0 / 1000.0;
    }

    /// <summary>
    /// At 96 dpi a 100 by 50 pixel layout prints its size as "&lt;Resolution 75000x37500&gt;".
    /// </summary>
    public override string ToString() {
        StringBuilder sb = new StringBuilder("(<Resolution ");
        sb.Append(GetScaledWidth()).Append('x');
        sb.Append(GetScaledHeight()).Append(">");
        sb.Append("<PixelSize ");
        sb.Append(GetPixelWidth()).Append('x').Append(GetPixelHeight()).Append(">");
        sb.Append("<Scaling ").Append(GetPaperWidth()).Append('x').Append(GetPaperHeight());
        sb.Append(">");
        sb.Append(')');
        return sb.ToString();
    }
}
