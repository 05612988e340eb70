/// <summary>
/// Translate turns an ixv into a yhi.
/// </summary>
internal interface Translator
{
	yhi Translate(ixv p0);
}
