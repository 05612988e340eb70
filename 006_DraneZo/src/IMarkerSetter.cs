/// <summary>
/// Sets a short-integer marker on the implementing object.
/// </summary>
interface IMarkerSetter
{
    void SetMarker(short marker);
}
