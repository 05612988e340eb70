/// <summary>
/// Its constructor passes the new instance to Initialize, whose body is empty.
/// </summary>
internal sealed class SelfRegisteredBase : DynamicMemberBase {
    public SelfRegisteredBase() {
        Initialize(this);
    }
    protected static void Initialize(SelfRegisteredBase instance) {
    }
}
