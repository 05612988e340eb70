/// <summary>
/// Try-pattern read into a RangeValue; length is passed by ref, so the call can change it.
/// </summary>
internal interface IReader
{
    bool TryRead(RangeValue target, ref int length);
}
