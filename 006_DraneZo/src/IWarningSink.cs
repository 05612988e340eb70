/// <summary>
/// Warnings and errors are reported as plain strings, without exceptions.
/// </summary>
internal interface IWarningSink
{
    void Warn(string p0);

    void Error(string p0);
}
