/// <summary>
/// Returns arrays of OutputItem font values and BindingItem values.
/// </summary>
internal interface IResourceProvider
{
    OutputItem[] GetFonts();
    BindingItem[] GetItems();
}
