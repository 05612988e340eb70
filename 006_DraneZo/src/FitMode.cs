/// <summary>
/// How content is fitted: default, by height, by width or to a rectangle.
/// </summary>
internal enum FitMode : int {
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3,
}
