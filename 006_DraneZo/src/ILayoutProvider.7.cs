/// <summary>
/// Gets an IBrowserWindow for a BufferSink and extends nmb.
/// </summary>
internal interface ILayoutProvider : nmb
{
	IBrowserWindow GetLayout(BufferSink p0);
}
