/// <summary>
/// Creates an IAsyncReader from a string and a yud value.
/// </summary>
[pmt((kar)2)]
internal interface ElementFactory
{
	IAsyncReader Create(string p0, yud p1);
}
