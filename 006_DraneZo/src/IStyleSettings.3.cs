/*
 * Sets a size, indexed double values and a name, and returns a font MarkerElement.
 */
#pragma warning disable CS1591
internal interface IStyleSettings
{
	void SetSize(int size);

	void SetValue(int index, double value);

	void SetName(string name);

	MarkerElement GetFont();
}
#pragma warning restore CS1591
