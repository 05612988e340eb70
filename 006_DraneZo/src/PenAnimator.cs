internal sealed partial class PenAnimator : IAnimator, IProducer<PenSettings> {
    private ITypedValue target;
    private PenSettings pen;

    public PenAnimator(ITypedValue target) {
        this.target = target;
        // Both constructors build the pen from Geometry2.bhye(target, 1.0); this one passes no
        // width.
        this.pen = new PenSettings(Geometry2.bhye(target, 1.0));
    }

    public PenAnimator(ITypedValue target, float width) {
        this.target = target;
        this.pen = new PenSettings(Geometry2.bhye(target, 1.0), width);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PenSettings Produce() {
        return this.pen;
    }

    /// <summary>
    /// Replaces the whole pen object while target stays the same.
    /// </summary>
    public void SetScale(PenSettings pen) {
        this.pen = pen;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ITypedValue GetTarget() {
        return this.target;
    }

    /// <summary>
    /// GetOpacity and SetOpacity read and write the pen's width, not a separate opacity value.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public float GetOpacity() {
        return this.pen.GetWidth();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOpacity(float value) {
        this.pen.SetWidth(value);
    }
}
