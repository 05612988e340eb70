/// <summary>
/// Tries to read from a qbu source at a position passed by ref, and returns a bool for success.
/// </summary>
internal interface IReader
{
    bool TryRead(qbu source, ref int position);
}
