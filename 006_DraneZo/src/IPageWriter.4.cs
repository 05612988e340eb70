/// <summary>
/// Writes a bpj page through one Write call with no result.
/// </summary>
internal interface IPageWriter
{
	void Write(bpj page);
}
