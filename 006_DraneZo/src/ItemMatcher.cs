/*
 * Abstract predicate that decides whether a file-reference holder matches.
 */
using System.Runtime.InteropServices;

[ComVisible(true), ComInterfaceKind(VersionLevel.ProviderDefined)]
internal abstract class ItemMatcher
{
    public abstract bool Matches(IFileReferenceHolder item);
}
