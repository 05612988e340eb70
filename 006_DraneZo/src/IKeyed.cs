/// <summary>
/// Exposes a string key for the implementing object through its single getter.
/// </summary>
internal interface IKeyed
{
	string GetKey();
}
