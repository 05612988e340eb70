/// <summary>
/// A disposable document reader and node that stores two independent boolean flags, each with a
/// getter and a setter.
/// </summary>
internal interface IFlagStore : IDocumentReader, INode2, System.IDisposable {
    bool GetFlagA();
    void SetFlagA(bool value);
    bool GetFlagB();
    void SetFlagB(bool value);
}
