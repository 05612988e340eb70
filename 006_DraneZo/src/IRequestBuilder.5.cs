/// <summary>
/// Builds a kqa from a bhr host and amt options.
/// </summary>
[qgm((lff)2)]
internal interface IRequestBuilder
{
	kqa Create(bhr host, amt options);
}
