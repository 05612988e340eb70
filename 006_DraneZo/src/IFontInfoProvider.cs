/// <summary>
/// Supplies font information as ValueKinds, together with an IMetadata object.
/// </summary>
internal interface IFontInfoProvider
{
	ValueKinds GetFontInfo();
	IMetadata GetMetadata();
}
