/// <summary>
/// Returns a text description of the implementing object.
/// </summary>
internal interface IDescriptionProvider
{
	string GetDescription();
}
