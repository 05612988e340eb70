/// <summary>
/// Wraps another gradient builder and forwards color stops to it. GetInner returns the wrapped
/// builder as IPaint, or null when it isn't one.
/// </summary>
[Scriptable]
[Tag("CanvasGradient")]
internal sealed class GradientAdapter : ObservableModel, IGradientBuilder, IHasXps {
    private readonly IGradientBuilder inner;
    public GradientAdapter(IGradientBuilder inner) { this.inner = inner; }

    public void AddColorStop(double offset, string color) { inner.AddColorStop(offset, color); }

    public IPaint GetInner() { return this.inner as IPaint; }
}
