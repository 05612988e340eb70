/// <summary>
/// Pair of scope calls: Begin opens a scope and End closes it.
/// </summary>
internal interface IScopeHandler {
void End();
void Begin();
}
