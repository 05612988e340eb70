/// <summary>
/// Handler that keeps the given name and action in inherited fields; Attach and Detach do nothing.
/// </summary>
internal sealed class ExtendedHandler : HandlerBase {
    public ExtendedHandler(string name, ActionBase action) {
        gxgn = name;
        gxgl = action;
    }
    public override void Attach(ActionBase action) {
    }
    public override void Detach() {
    }
}
