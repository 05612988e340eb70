/// <summary>
/// Linked node carrying a settable name and a settable FontStyleState owner.
/// </summary>
internal interface INamedNode : ILinkedNode
{
    string GetName();

    void SetName(string name);

    FontStyleState GetOwner();

    void SetOwner(FontStyleState owner);
}
