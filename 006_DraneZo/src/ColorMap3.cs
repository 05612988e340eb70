/// <summary>
/// Named entry holding index and weight arrays. Every constructor copies the name into Label, and
/// any array not passed stays null.
/// </summary>
internal struct ColorMap3
{
	public string Name;

	public string Label;

	public uint[] Indices;

	public float[] Weights;

	public ColorMap3(string name)
	{
		Name = name;
		Indices = null;
		Label = name;
		Weights = null;
	}

	public ColorMap3(string name, uint[] indices)
	{
		Name = name;
		Indices = indices;
		Label = name;
		Weights = null;
	}

	public ColorMap3(string name, uint[] indices, float[] weights)
	{
		Name = name;
		Indices = indices;
		Label = name;
		Weights = weights;
	}
}
