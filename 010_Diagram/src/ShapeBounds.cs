/// <summary>
/// Holds an integer rectangle with horizontal and vertical scale factors, and converts its size
/// into other units through UnitConverter2. Factories build it from a size, from corners, or from
/// corners plus unit dimensions. A zero scale in either direction makes the constructor use the
/// screen DPI for both scales and set isDefaultScale.
/// </summary>
internal sealed class ShapeBounds {
    private int left;
    private int top;
    private int width;
    private int height;
    private double scaleX;
    private double scaleY;
    private bool isDefaultScale;

    private ShapeBounds(int left, int top, int width, int height, double scaleX, double scaleY) {
        this.left = left;
        this.top = top;
        this.width = width;
        this.height = height;
        this.scaleX = scaleX;
        this.scaleY = scaleY;

        // Both scales are replaced even if only one is zero, so a scale of (96, 0) becomes screen
        // DPI on both axes.
        if (scaleX == 0f || scaleY == 0f) {
            isDefaultScale = true;
            this.scaleX = ImageFormatDetector.GetScreenDpi();
            this.scaleY = ImageFormatDetector.GetScreenDpi();
        }
    }

    public static ShapeBounds CreateEmpty() {
        return new ShapeBounds(0, 0, 0, 0, 0f, 0f);
    }

    public static ShapeBounds CreateWithScale(int width, int height, double scaleX, double scaleY) {
        return new ShapeBounds(0, 0, width, height, scaleX, scaleY);
    }

    public static ShapeBounds CreateFromCorners(int left, int top, int right, int bottom, double scaleX, double scaleY) {
        // For left 10 and right 110 the width is 100, and GetRight returns 110 again.
        int width = right - left;
        int height = bottom - top;
        return new ShapeBounds(left, top, width, height, scaleX, scaleY);
    }

    public static ShapeBounds CreateFromCornersInUnits(int left, int top, int right, int bottom, int unitWidth, int unitHeight) {
        int width = right - left;
        int height = bottom - top;
        // A unit dimension of 0 gives a scale of 0, which the constructor then turns into screen
        // DPI with isDefaultScale set.
        double scaleX = unitWidth != 0 ? (double)width / UnitConverter2.EmusToInches(unitWidth) : 0f;
        double scaleY = unitHeight != 0 ? (double)height / UnitConverter2.EmusToInches(unitHeight) : 0f;
        return new ShapeBounds(left, top, width, height, scaleX, scaleY);
    }

    public int GetLeft() {
        return left;
    }

    public int GetTop() {
        return top;
    }

    public int GetRight() {
        return GetLeft() + GetWidth();
    }

    public int GetBottom() {
        return GetTop() + GetHeight();
    }

    public int GetWidth() {
        return width;
    }

    public void SetWidth(int value) {
        width = value;
    }

    public int GetHeight() {
        return height;
    }

    public void SetHeight(int value) {
        height = value;
    }

    public double GetScaleX() {
        return scaleX;
    }

    /// <summary>
    /// The setters do not touch isDefaultScale, so that flag reflects only the scales given at
    /// construction.
    /// </summary>
    public void SetScaleX(double value) {
        scaleX = value;
    }

    public double GetScaleY() {
        return scaleY;
    }

    public void SetScaleY(double value) {
        scaleY = value;
    }

    public bool IsDefaultScale() {
        return isDefaultScale;
    }

    public double GetScaledWidth() {
        return UnitConverter2.PixelsToPointsAtDpi(width, scaleX);
    }

    public double GetScaledHeight() {
        return UnitConverter2.PixelsToPointsAtDpi(height, scaleY);
    }

    /// <summary>
    /// Passes the point size from GetScaledWidth through PointsToEmus.
    /// </summary>
    public int GetRoundedWidth() {
        return UnitConverter2.PointsToEmus(GetScaledWidth());
    }

    public int GetRoundedHeight() {
        return UnitConverter2.PointsToEmus(GetScaledHeight());
    }

    /// <summary>
    /// Unlike GetRoundedWidth, this passes the raw width and scale to PointsToTwipsAtDpi rather
    /// than the scaled value.
    /// </summary>
    public int GetUnitWidth() {
        return UnitConverter2.PointsToTwipsAtDpi(GetWidth(), GetScaleX());
    }

    public int GetUnitHeight() {
        return UnitConverter2.PointsToTwipsAtDpi(GetHeight(), GetScaleY());
    }

    public System.Drawing.Size ToSize() {
        return new System.Drawing.Size(width, height);
    }
}
