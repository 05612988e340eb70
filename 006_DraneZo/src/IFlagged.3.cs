/// <summary>
/// Region that reports a flag count and offers calls to set all flags or clear them.
/// </summary>
internal interface IFlagged : IRegion
{
    int GetFlagCount();

    void SetAllFlags();

    void ClearFlags();
}
