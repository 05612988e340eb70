/// <summary>
/// Four fit modes, from Default at 0 to FitRect at 3.
/// </summary>
internal enum ImageFitMode
{
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3
}
