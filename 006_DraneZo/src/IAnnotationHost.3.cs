/// <summary>
/// Contract for a positioned host with a size, opacity and visibility that adds and removes items
/// and hands out a formatter.
/// </summary>
internal interface IAnnotationHost
{
    qmo GetOrigin();
    void SetOrigin(qmo origin);
    qmo GetSize();
    void SetSize(qmo size);
    float GetOpacity();
    void SetOpacity(float opacity);
    bool GetVisible();
    void SetVisible(bool visible);
    void AddItems(System.Collections.Generic.List<fwx> items);
    void AddItem(fwx item);
    agc GetFormatter();
    void RemoveItem(fwx item);
}
