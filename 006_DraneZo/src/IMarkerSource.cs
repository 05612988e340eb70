/// <summary>
/// Marker with a settable integer id and a read-only double offset.
/// </summary>
internal interface IMarkerSource
{
    int GetMarkerId();
    void SetMarkerId(int id);
    double GetMarkerOffset();
}
