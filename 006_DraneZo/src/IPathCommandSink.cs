/// <summary>
/// Rectangle-based sink for path commands: move, line, curve and close, where move, line and curve
/// each take their own command type.
/// </summary>
internal interface IPathCommandSink : IRectangleBase
{
    void MoveTo(ojz command);
    void LineTo(jrn command);
    void CurveTo(vhw command);
    void ClosePath();
}
