/// <summary>
/// Stores a name and context at construction and starts active; handling and resetting have no
/// effect.
/// </summary>
internal sealed class NamedHandler : HandlerBase {
    public NamedHandler(string name, HandlerContext context) {
        handlerName = name;
        handlerContext = context;
        isActive = true;
    }
    public override void Handle(HandlerContext context) {
    }
    public override void OnReset() {
    }
}
