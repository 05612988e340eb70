/// <summary>
/// Filters a shk response into a qzf result.
/// </summary>
internal interface IResponseFilter
{
	qzf Filter(shk response);
}
