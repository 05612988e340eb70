/// <summary>
/// Single-method contract returning a display name string.
/// </summary>
internal interface IDisplayNameProvider
{
	string GetDisplayName();
}
