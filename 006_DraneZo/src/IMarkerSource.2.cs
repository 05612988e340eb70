/// <summary>
/// Supplies an IFlagPair marker on request.
/// </summary>
internal interface IMarkerSource {
    IFlagPair GetMarker();
}
