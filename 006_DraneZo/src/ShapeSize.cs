/// <summary>
/// Three size options numbered 0 to 2, with None as the default value.
/// </summary>
internal enum ShapeSize
{
    None = 0,
    Small = 1,
    All = 2,
}
