/// <summary>
/// Holds an ActionList that can be read, replaced, created or merged, and runs Execute with a
/// target, an owner and several lists.
/// </summary>
internal interface IDictionaryCollection
{
    bool HasItems();

    ActionList GetActions();

    void SetActions(ActionList actions);

    opo GetOwner();

    IPdfDocumentContext GetDocumentContext();

    ActionList CreateActions();

    ActionList Merge(ActionList actions);

    void Execute(jup target, opo owner, ActionList[] actions);
}
