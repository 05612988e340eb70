/// <summary>
/// Creates an oec from a wkk source.
/// </summary>
internal interface IOecFactory {
    oec Create(wkk source);
}
