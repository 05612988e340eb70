/// <summary>
/// Reports whether a flag is set.
/// </summary>
interface IFlagged
{
    bool HasFlag();
}
