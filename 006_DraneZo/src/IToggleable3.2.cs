/// <summary>
/// Document node that carries one boolean flag with a getter and a setter.
/// </summary>
internal interface IToggleable3 : IDocumentNode3
{
    bool GetFlag();

    void SetFlag(bool value);
}
