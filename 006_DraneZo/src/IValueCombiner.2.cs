/// <summary>
/// Contract that combines an array of IMetadata sources with a target and returns the result.
/// </summary>
internal interface IValueCombiner
{
	IMetadata Combine(IMetadata target, IMetadata[] sources);
}
