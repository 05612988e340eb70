/// <summary>
/// Describes a scope through its entries, member kinds, parent, global flag, pattern and bindings.
/// </summary>
internal interface IScopeInfo
{
    IResourceLoader2 GetEntries();

    MemberKinds GetMemberKinds();

    IFontSource GetParent();

    bool IsGlobal();

    kae GetPattern();

    IServiceScope GetBindings();
}
