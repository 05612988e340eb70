/// <summary>
/// Abstract base for converters that pairs an ecz instance with a depth and an enabled flag. The
/// constructor checks the ecz instance through spv.eotu before storing it, the depth is reported by
/// GetDepth, and the enabled flag starts true.
/// </summary>
internal abstract class ConverterBase {
    protected ecz converter;
    protected int depth;
    public abstract bool IsReady();
    public abstract bool Accepts(string p0);
    public abstract System.Collections.Generic.List<aafx> Convert(string p0, zlz p1, ecz.edb p2, int p3);
    protected bool enabled = true;
    protected ConverterBase(ecz converter) {
        spv.eotu(converter, StringTable.bjbg(390362253));
        this.converter = converter;
    }
    public virtual int GetDepth() {
        return depth;
    }
    public void SetEnabled(bool value) {
        enabled = value;
    }
}
