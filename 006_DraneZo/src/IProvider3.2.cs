/// <summary>
/// Single parameterless getter supplying a Glyph value.
/// </summary>
internal interface IProvider3
{
	Glyph GetValue();
}
