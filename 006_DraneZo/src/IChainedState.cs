/// <summary>
/// Chained state node: steps to next or previous, links another state, and reads or sets an active
/// flag.
/// </summary>
internal interface IChainedState : IBinaryPayload2
{
    IChainedState Next();

    IChainedState Previous();

    void Link(IChainedState state);

    bool IsActive();

    void SetActive(bool active);
}
