/// <summary>
/// Pairs a LeftSide source with a GraphicsPath2 target and a settable ready flag.
/// </summary>
internal interface IStreamPair
{
    LeftSide GetSource();
    GraphicsPath2 GetTarget();
    bool IsReady();
    void SetReady(bool p0);
}
