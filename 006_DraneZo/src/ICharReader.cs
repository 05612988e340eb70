using DraneZo;

using DraneZo.Text;

/// <summary>
/// PeekAt takes an offset from the current position. Advance moves forward by count characters.
/// </summary>
internal interface ICharReader
{
    bool IsEnd();

    char PeekAt(int offset);

    void Advance(int count);
}
