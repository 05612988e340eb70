/// <summary>
/// Records a name in eqwd and a ReportElement in target; both overridden methods have empty bodies,
/// so calls to them do nothing.
/// </summary>
internal sealed class NamedSink : ModelBase {
    public NamedSink(string name, ReportElement target) {
        eqwd = name;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }

    public override void __nb8defe3c7382b964bf469f5e() {
    }
}
