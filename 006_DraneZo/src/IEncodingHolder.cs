/// <summary>
/// Font settings extended with a get and set pair for EncodingInfo.
/// </summary>
internal interface IEncodingHolder : IFontSettings
{
	EncodingInfo GetEncoding();

	void SetEncoding(EncodingInfo p0);
}
