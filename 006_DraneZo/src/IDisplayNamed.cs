/// <summary>
/// uej extension that adds a string display name to the implementing object.
/// </summary>
internal interface IDisplayNamed : uej
{
	string GetDisplayName();
}
