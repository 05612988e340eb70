/// <summary>
/// A plain holder of nine boolean flags, one BorderSet setting and ten text fields. The text fields
/// start as empty strings rather than null, and the constructor adds nothing beyond these initial
/// values.
/// </summary>
internal sealed class StyleInfo
{
	internal bool FlagA;

	internal bool FlagB;

	internal bool FlagC;

	internal bool FlagD;

	internal bool FlagE;

	internal bool FlagF;

	internal BorderSet Setting;

	internal bool FlagG;

	internal bool FlagH;

	internal bool FlagI;

	internal string TextA = string.Empty;

	internal string TextB = string.Empty;

	internal string TextC = string.Empty;

	internal string TextD = string.Empty;

	internal string TextE = string.Empty;

	internal string TextF = string.Empty;

	internal string TextG = string.Empty;

	internal string TextH = string.Empty;

	internal string TextI = string.Empty;

	internal string TextJ = string.Empty;

	public StyleInfo()
	{
	}
}
