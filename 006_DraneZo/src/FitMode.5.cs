/// <summary>
/// Int-backed fit options, with Default at 0 and then fit to height, width or rectangle.
/// </summary>
internal enum FitMode : int
{
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3,
}
