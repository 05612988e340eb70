/// <summary>
/// Model item that only stores its name and target; both overrides do nothing.
/// </summary>
internal sealed class NullPlaceholderItem: ModelBase {

    public NullPlaceholderItem(string name, ReportElement target) {
        this.name = name;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94 (ReportElement element) {
    }

    public override void Reset () {
    }
}
