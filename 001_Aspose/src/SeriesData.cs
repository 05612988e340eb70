/*
 * Holds a name, three integers and a GridDescriptor list that the constructor leaves null.
 */
using System.Collections.Generic;

internal sealed class SeriesData
{
	public string Name;

	public int FirstValue;

	public int SecondValue;

	public int ThirdValue;

	public List<GridDescriptor> Entries;

	public SeriesData(string c, int e, int g, int i)
	{
		Name = c;
		FirstValue = e;
		SecondValue = g;
		ThirdValue = i;
	}
}
