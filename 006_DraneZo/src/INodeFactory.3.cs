/// <summary>
/// Factory contract with one method that creates a node from an execution object and a message.
/// </summary>
internal interface INodeFactory
{
    gxc CreateNode(object _execution, dww _message);
}
