/// <summary>
/// Writes dll values under either an integer key or a string name.
/// </summary>
internal interface IPropertyWriter
{void WriteProperty(int p0, dll p1);
	void WriteNamedProperty(string p0, dll p1);
}
