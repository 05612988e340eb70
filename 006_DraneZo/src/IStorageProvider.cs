/// <summary>
/// Looks up an IStyleRenderer storage by its string name.
/// </summary>
internal interface IStorageProvider
{
	IStyleRenderer GetStorage(string name);
}
