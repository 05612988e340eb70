/// <summary>
/// Lists URL parse modes; Error is 0, so an uninitialized value reads as Error.
/// </summary>
internal enum UrlParseMode : int {
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2
}
