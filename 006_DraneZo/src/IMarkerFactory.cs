/// <summary>
/// Creates an IMarker from a visibility flag and an IConverter4.
/// </summary>
interface IMarkerFactory
{
    IMarker CreateMarker(bool visible, IConverter4 converter);
}
