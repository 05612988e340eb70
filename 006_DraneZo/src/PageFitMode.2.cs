/// <summary>
/// Page fit choices: default, fit height, fit width, or fit a rectangle.
/// </summary>
internal enum PageFitMode {
    Default,
    FitHeight,
    FitWidth,
    FitRect
}
