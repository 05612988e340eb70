/// <summary>
/// Zoom modes: Default 0, FitHeight 1, FitWidth 2 and FitRect 3.
/// </summary>
internal enum ZoomMode
{
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3,
}
