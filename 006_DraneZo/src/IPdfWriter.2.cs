/// <summary>
/// Extends why with writes for a MoveCommand, a LineCommand and a pbi header, plus Flush.
/// </summary>
internal interface IPdfWriter : why
{
    void WriteCommand(MoveCommand p0);

    void WriteStream(LineCommand p0);

    void WriteHeader(pbi p0);

    void Flush();
}
