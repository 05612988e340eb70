/// <summary>
/// Creates an IStringSearch from an OpenTypeTableKind and an int.
/// </summary>
internal interface IPathFactory {
IStringSearch CreatePath(OpenTypeTableKind p0, int p1);
}
