/// <summary>
/// Holds an Angle and an enabled flag and never reports itself read-only. Clone copies both into a
/// new instance. CreateRenderer builds a BoundsProvider from the rectangle, the angle's
/// ToGradians() value and the flag, and passes GeometryHelper3.bxhi(jobs) to asns only when
/// antialias is true.
/// </summary>
internal sealed class ShapeStyle3 : ILayoutNode2 {
    private Angle settings = new Angle();
    private bool enabled = false;
    public ShapeStyle3() {
    }
    public ILayoutNode2 Clone() {
        var m = new ShapeStyle3();
        m.SetSettings(this.GetSettings());
        m.SetEnabled(this.GetEnabled());
        return m;
    }
    public FillResult CreateRenderer(System.Drawing.RectangleF r0, BoundsSource jobs, bool antialias) {
        var font = new BoundsProvider(r0, this.GetSettings().ToGradians(), this.GetEnabled());
        if (antialias) {
            font.asns(GeometryHelper3.bxhi(jobs));
        }
        return font;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReadOnly() {
        return false;
    }
    public Angle GetSettings() {
        return this.settings;
    }
    public void SetSettings(Angle style) {
        this.settings = style;
    }
    public bool GetEnabled() {
        return this.enabled;
    }
    public void SetEnabled(bool newval) {
        this.enabled = newval;
    }
}
