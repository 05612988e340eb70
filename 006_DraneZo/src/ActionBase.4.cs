/// <summary>
/// Abstract base whose subclasses produce an edit action and its matching undo action.
/// </summary>
internal abstract class ActionBase
{
	public abstract EditAction CreateAction();

	public abstract EditAction CreateUndoAction();
}
