/// <summary>
/// Exposes names, member kinds, a cache, a shared flag, the last entry and a scope.
/// </summary>
internal interface IResourceProvider3
{
	NameCollection GetNames();

	MemberKinds GetKinds();

	ResourceCache GetCache();

	bool IsShared();

	ResourceEntry GetLast();

	ScopeInfo GetScope();
}
