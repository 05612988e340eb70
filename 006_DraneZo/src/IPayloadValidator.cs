/// <summary>
/// Names a payload and validates an INodeState, returning a boolean.
/// </summary>
internal interface IPayloadValidator
{
    string GetPayloadName();

    bool Validate(INodeState state);
}
