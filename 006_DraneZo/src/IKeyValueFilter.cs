/// <summary>
/// Token reader that tests an xxa with Accepts and may filter it with TryFilter, which can update
/// an int passed by ref.
/// </summary>
interface IKeyValueFilter : ITokenReader
{
	bool Accepts(xxa p0);

	bool TryFilter(xxa p0, ref int p1, int p2);
}
