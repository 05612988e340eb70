/// <summary>
/// Singly linked node that carries one boolean flag and a link to another node.
/// </summary>
internal interface ILinkedNode2 {
void SetFlag(bool value);
bool GetFlag();
ILinkedNode2 GetLinked();
void Link(ILinkedNode2 node);
}
