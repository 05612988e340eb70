/// <summary>
/// Gives access to an output writer, a resource cache, a loader and an option set.
/// </summary>
internal interface IServiceBag
{
	OutputWriter2 GetWriter();

	ResourceCache GetCache();

	LoaderBase GetLoader();

	OptionSet GetOptions();
}
