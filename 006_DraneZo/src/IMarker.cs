/// <summary>
/// Single-method contract to flush an underlying base stream.
/// </summary>
internal interface IMarker
{
void FlushBaseStream();
}
