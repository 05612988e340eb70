/// <summary>
/// Tries to read from a qrg source, taking the position by reference so the implementer can update
/// it.
/// </summary>
internal interface IRangeReader
{
	bool TryRead(qrg source, ref int position);
}
