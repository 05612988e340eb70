/// <summary>
/// Declares a get/set pair for an ObjectPair handler.
/// </summary>
internal interface IHandlerHolder
{
    void SetHandler(ObjectPair handler);
    ObjectPair GetHandler();
}
