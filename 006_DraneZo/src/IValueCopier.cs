/// <summary>
/// Copies from a CopyableValue, reporting success as a bool, or produces a copy of one.
/// </summary>
internal interface IValueCopier
{
    bool CopyFrom(CopyableValue source);
    CopyableValue Copy();
}
