/// <summary>
/// Writes an aani value either to a Stream or to a path string.
/// </summary>
internal interface IStreamWriter
{void WriteTo(aani p0, System.IO.Stream p1);
	void WriteToFile(aani p0, string p1);
}
