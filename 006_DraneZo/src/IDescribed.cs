/// <summary>
/// Supplies a descriptive string through its single GetDescription method.
/// </summary>
internal interface IDescribed

{
	string GetDescription();

}
