/// <summary>
/// Single-method contract that reports readiness as a boolean.
/// </summary>
internal interface IBoolProvider
{
    bool IsReady();
}
