/// <summary>
/// Document node carrying one boolean value, with a getter and a setter.
/// </summary>
internal interface IToggleable3 : IDocumentNode2
{
    bool GetValue();
    void SetValue(bool value);
}
