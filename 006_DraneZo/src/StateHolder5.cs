/// <summary>
/// Creates one ContextHolder6 at construction, and GetStore returns that same instance.
/// </summary>
internal sealed class StateHolder5 {
private ContextHolder6 store;
public StateHolder5() {
store=new ContextHolder6();
}
public ContextHolder6 GetStore() {
return store;
}
}
