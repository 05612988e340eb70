/// <summary>
/// Write-only sink for a single short value.
/// </summary>
internal interface IShortSetter
{
    void SetShortValue(short value);
}
