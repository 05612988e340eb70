/// <summary>
/// A disposable session that takes style options, exposes a style context, applies with or without
/// an argument, and releases.
/// </summary>
internal interface IRenderSession : IResourceScope2, System.IDisposable
{
    void SetOptions(StyleDeclaration options);

    ICssStyleDeclaration GetContext();

    void Apply();

    void Apply(Argument argument);

    void Release();
}
