internal interface IResourceFactory
{
	dst Create(string name, string kind);

	/// <summary>
	/// Create builds a resource from a name and a kind. Resolve maps a resource within a context.
	/// </summary>
	vcv Resolve(mmy context, dst resource);
}
