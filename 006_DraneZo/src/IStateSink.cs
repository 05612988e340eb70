/// <summary>
/// Accepts an arbitrary state object and returns nothing.
/// </summary>
internal interface IStateSink
{
    void Accept(object state);
}
