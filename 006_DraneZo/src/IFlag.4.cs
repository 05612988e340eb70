/// <summary>
/// Boolean flag queried through IsSet.
/// </summary>
internal interface IFlag
{
    bool IsSet();
}
