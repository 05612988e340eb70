/// <summary>
/// Handles a batch of items in one call. T0 is contravariant, so a handler for IOutputProvider can
/// serve a more specific item type.
/// </summary>
internal interface IHandler3<in T0> where T0 : IOutputProvider
{
    void Handle(T0[] items);
}
