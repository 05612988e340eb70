/// <summary>
/// Holds one ObjectPair that can be set and then read back.
/// </summary>
internal interface IHandlerHolder
{
    void SetPair(ObjectPair p0);
    ObjectPair GetPair();
}
