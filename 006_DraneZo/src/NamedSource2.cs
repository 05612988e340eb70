/// <summary>
/// Holds a name and a report element in inherited fields. Both of its overrides do nothing.
/// </summary>
internal sealed class NamedSource2 : ModelBase {
    public NamedSource2(string name, ReportElement element) {
        this.name = name;
        target = element;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }
    public override void Refresh() {
    }
}
