/// <summary>
/// An abstract source of a vlc of IBinaryValue entries.
/// </summary>
internal abstract class IMapProvider {
    internal abstract vlc<IBinaryValue> GetMap();
}
