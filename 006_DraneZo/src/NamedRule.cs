/// <summary>
/// ModelBase that only records a name and a target element; its two overrides have empty bodies.
/// </summary>
internal sealed class NamedRule : ModelBase {
    public NamedRule(string name, ReportElement target) {
        Name2 = name;
        this.target = target;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }
    public override void __nb8defe3c7382b964bf469f5e() {
    }
}
