/// <summary>
/// Single method that returns a text description of the implementing object.
/// </summary>
internal interface IDescribed
{
	string GetDescription();
}
