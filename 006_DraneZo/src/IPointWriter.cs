/// <summary>
/// Writer that takes a count, indexed double values and names, and returns a result.
/// </summary>
internal interface IPointWriter
{
	void Begin(int count);

	void Write(int index, double value);

	void WriteName(string name);

	vfr GetResult();
}
