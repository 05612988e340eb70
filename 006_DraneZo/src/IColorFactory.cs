/// <summary>
/// Builds an ICodeSource from a name string and a System.Drawing.Color value.
/// </summary>
internal interface IColorFactory

{
	ICodeSource CreateColor(string name, System.Drawing.Color color);

}
