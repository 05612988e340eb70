/// <summary>
/// Single method that returns a string identifier for the implementing object.
/// </summary>
internal interface IIdentified
{
	string GetId();
}
