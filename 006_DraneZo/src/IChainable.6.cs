/// <summary>
/// Combine takes a Color2 and returns a Color2, while Clone returns another IChainable.
/// </summary>
internal interface IChainable
{
    Color2 Combine(Color2 other);
    IChainable Clone();
}
