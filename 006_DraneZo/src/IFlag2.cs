/// <summary>
/// One query that reports whether the flag is set.
/// </summary>
internal interface IFlag2
{
    bool IsSet();
}
