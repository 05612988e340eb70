/// <summary>
/// Form field that exposes a name, a value, items by index, a value kind and an update for each
/// context, and a canvas setter.
/// </summary>
internal interface IFormField
{
    FieldValue GetValue();
    void SetCanvas(IPageCanvas canvas);
    string GetName();
    ValueKind GetValueKind(FieldContext context);
    void Update(FieldContext context);
    int GetItemCount();
    FieldItem GetItem(int index);
}
