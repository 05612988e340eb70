/// <summary>
/// Stores a name and a target element in base fields; Update and its other override do nothing.
/// </summary>
internal sealed class PlaceholderNode3 : ModelBase {
    public PlaceholderNode3(string a, ReportElement b) {
        name = a;
        target = b;
    }

    public override void Update() {
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a) {
    }
}
