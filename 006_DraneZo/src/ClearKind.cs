internal enum ClearKind
{
    /// <summary>
    /// None is zero, which is the value an unset field takes.
    /// </summary>
    None,
    Small,
    All
}
