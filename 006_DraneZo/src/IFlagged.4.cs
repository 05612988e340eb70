/// <summary>
/// A single query reporting whether this object's flag is set.
/// </summary>
internal interface IFlagged
{
    bool IsSet();
}
