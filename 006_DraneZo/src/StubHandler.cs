/// <summary>
/// Initialize and Apply are both empty, so running this handler leaves any ConfigContext unchanged.
/// </summary>
internal sealed class StubHandler : BaseHandler {
    private string[] values;
    public override void Initialize() {
    }
    public override void Apply(ConfigContext context) {
    }
}
