/// <summary>
/// Two smoothing values: None, which is 0, and Aliased, which is 1.
/// </summary>
internal enum SmoothingMode
{
    None,
    Aliased
}
