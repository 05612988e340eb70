/// <summary>
/// Tests whether a given integer value is supported.
/// </summary>
internal interface ISupportChecker
{
    bool IsSupported(int value);
}
