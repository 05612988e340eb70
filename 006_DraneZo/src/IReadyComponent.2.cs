/// <summary>
/// Form component initialized with a name, with a readable and writable IsReady flag.
/// </summary>
internal interface IReadyComponent : IComponentBase, IFormElement2
{
    void Initialize(string name);
    bool IsReady
    {
        get;
        set;
    }
}
