/// <summary>
/// Adds, removes, enables or disables form fields, or clears them all.
/// </summary>
internal interface IFormFieldSet
{
    void SetEnabled(IFormField field, bool enabled);
    void Remove(IFormField field);
    void Add(IFormField field);
    void Clear();
}
