/// <summary>
/// Supplies a style object through its only method, GetStyle.
/// </summary>
internal interface IStyleProvider {
    pbp GetStyle();
}
