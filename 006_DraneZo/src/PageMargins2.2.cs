/// <summary>
/// Simple set of left, top, right and bottom boundaries.
/// </summary>
internal sealed class PageMargins2: SettingsBase {
    /// <summary>
    /// The left boundary.
    /// </summary>
    private double left;

    /// <summary>
    /// The top boundary.
    /// </summary>
    private double top;

    /// <summary>
    /// The right boundary.
    /// </summary>
    private double right;

    /// <summary>
    /// The bottom boundary.
    /// </summary>
    private double bottom;

    /// <summary>
    /// Gets the left boundary.
    /// </summary>
    public double GetLeft() {
        return left;
    }

    /// <summary>
    /// Sets the left boundary.
    /// </summary>
    public void SetLeft(double value) {
        left = value;
    }

    /// <summary>
    /// Gets the top boundary.
    /// </summary>
    public double GetTop() {
        return top;
    }

    /// <summary>
    /// Sets the top boundary.
    /// </summary>
    public void SetTop(double value) {
        top = value;
    }

    /// <summary>
    /// Gets the right boundary.
    /// </summary>
    public double GetRight() {
        return right;
    }

    /// <summary>
    /// Sets the right boundary.
    /// </summary>
    public void SetRight(double value) {
        right = value;
    }

    /// <summary>
    /// Gets the bottom boundary.
    /// </summary>
    public double GetBottom() {
        return bottom;
    }

    /// <summary>
    /// Sets the bottom boundary.
    /// </summary>
    public void SetBottom(double value) {
        bottom = value;
    }

    /// <summary>
    /// Reads the boundaries from the given reader.
    /// </summary>
    public static PageMargins2 Read(RecordReader r) {
        // Fields are read in the order left, top, right, bottom, each from the next field in the
        // reader. Reordering these calls assigns stored values to the wrong sides. Values are kept
        // as read, with no range or ordering checks.
        PageMargins2 result = new PageMargins2();
        result.SetLeft(r.aiii(default(FieldKind)).amfl());
        result.SetTop(r.aiii(default(FieldKind)).amfl());
        result.SetRight(r.aiii(default(FieldKind)).amfl());
        result.SetBottom(r.aiii(default(FieldKind)).amfl());
        return result;
    }
}
