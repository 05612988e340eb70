/// <summary>
/// Token reader that accepts layout items; TryAccept also takes a position by ref and a limit.
/// </summary>
internal interface IFilterWriter : ITokenReader
{
    bool Accept(LayoutItem5 item);

    bool TryAccept(LayoutItem5 item, ref int position, int limit);
}
