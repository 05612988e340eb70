/// <summary>
/// Resolver with a settable IHashSource context, a resolved flag, resolve calls against an
/// IConfigStore, and a target.
/// </summary>
internal interface ITypeResolver3
{
    IHashSource Context();

    void Context(IHashSource context);

    bool IsResolved();

    whi Resolve(IConfigStore store);

    qea ResolveWith(IConfigStore store, DocumentNode node);

    whi Target();
}
