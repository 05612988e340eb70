/// <summary>
/// Fit choices numbered in declaration order, from Default at 0 to FitRect at 3.
/// </summary>
internal enum FitMode
{
    Default,
    FitHeight,
    FitWidth,
    FitRect
}
