/// <summary>
/// Supplies a font file and its metrics as two separate objects.
/// </summary>
internal interface IFontSource
{
	ValueKinds GetFontFile();

	HandleBase GetFontMetrics();
}
