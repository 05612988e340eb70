/// <summary>
/// Holds one first-in, first-out queue of Action delegates, shared with callers through the Actions
/// field.
/// </summary>
internal sealed class DeferredActionQueue {
	internal readonly System.Collections.Generic.Queue<System.Action> Actions = new System.Collections.Generic.Queue<System.Action>();
}
