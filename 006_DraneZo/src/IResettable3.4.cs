internal interface IResettable3
{
    /// <summary>
    /// Returns nothing, so callers cannot tell whether any state changed.
    /// </summary>
    void Reset();
}
