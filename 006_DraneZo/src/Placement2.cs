/// <summary>
/// Mutable holder for a text alignment, a vertical alignment, a width and a height, passed to its
/// Pair6 base with the fixed arguments 4 and 4.
/// </summary>
internal sealed class Placement2 : Pair6 {

    private TextAlignment5 source;

    private VerticalAlignment2 target;

    private double width;

    private double height;

    /// <summary>
    /// Goes through the setters, so construction and later changes store values the same way, with
    /// no checks or range limits.
    /// </summary>
    public Placement2(TextAlignment5 source, VerticalAlignment2 target, double width, double height) : base(4, 4) {
        SetSource(source);
        SetTarget(target);
        SetWidth(width);
        SetHeight(height);
    }

    public TextAlignment5 GetSource() {
        return source;
    }

    public void SetSource(TextAlignment5 value) {
        source = value;
    }

    
    public VerticalAlignment2 GetTarget() {
        return target;
    }

    public void SetTarget(VerticalAlignment2 value) {
        target = value;
    }

    
    public double GetWidth() {
        return width;
    }

    public void SetWidth(double value) {
        width = value;
    }

    
    public double GetHeight() {
        return height;
    }

    public void SetHeight(double value) {
        height = value;
    }
}
