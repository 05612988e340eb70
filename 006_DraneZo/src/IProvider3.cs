/// <summary>
/// Contract whose Clone returns an rsv.
/// </summary>
internal interface IProvider3
{
    rsv Clone();
}
