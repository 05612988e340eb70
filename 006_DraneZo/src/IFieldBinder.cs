/// <summary>
/// Eighteen Bind overloads, each returning a Binding. Each pairs a SourceObject or TargetObject
/// with one locator: IndexPath, PathSegment, PropertySelector, PropertyPath, Accessor,
/// IndexAccessor or MemberChain. Every source overload takes a name string; target overloads take a
/// name, and for IndexPath, PropertyPath, Accessor and MemberChain there is also a target overload
/// that takes an IZipArchive instead of the name.
/// </summary>
internal interface IFieldBinder
{
	Binding Bind(SourceObject source, IndexPath path, string name);

	Binding Bind(TargetObject target, IndexPath path, string name);

	Binding Bind(TargetObject target, IndexPath path, IZipArchive archive);

	Binding Bind(SourceObject source, PathSegment segment, string name);

	Binding Bind(TargetObject target, PathSegment segment, string name);

	Binding Bind(SourceObject source, PropertySelector selector, string name);

	Binding Bind(TargetObject target, PropertySelector selector, string name);

	Binding Bind(SourceObject source, PropertyPath path, string name);

	Binding Bind(TargetObject target, PropertyPath path, string name);

	Binding Bind(TargetObject target, PropertyPath path, IZipArchive archive);

	Binding Bind(SourceObject source, Accessor accessor, string name);

	Binding Bind(TargetObject target, Accessor accessor, string name);

	Binding Bind(TargetObject target, Accessor accessor, IZipArchive archive);

	Binding Bind(SourceObject source, IndexAccessor accessor, string name);

	Binding Bind(TargetObject target, IndexAccessor accessor, string name);

	Binding Bind(SourceObject source, MemberChain chain, string name);

	Binding Bind(TargetObject target, MemberChain chain, string name);

	Binding Bind(TargetObject target, MemberChain chain, IZipArchive archive);
}
