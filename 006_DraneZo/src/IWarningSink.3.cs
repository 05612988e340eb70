/// <summary>
/// Accepts warning messages as plain strings.
/// </summary>
internal interface IWarningSink
{
    void Warn(string arg0);
}
