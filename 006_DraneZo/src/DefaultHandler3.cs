/// <summary>
/// Stores the given name and action in inherited fields; both overridden callbacks do nothing.
/// </summary>
internal sealed class DefaultHandler3 : ResourceBase {
    public DefaultHandler3(string p0, ActionBase3 p1) {
        ancq = p0;
        anco = p1;
    }

    public override void __n6eae96bbb9ad1924d42161fe(ActionBase3 p0) {

    }

    public override void __n4ca8cf9009f605ed4059d796() {

    }
}
