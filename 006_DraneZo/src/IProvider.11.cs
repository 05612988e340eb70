/// <summary>
/// Returns its provided items as a ProvidedItem array.
/// </summary>
internal interface IProvider
{
    ProvidedItem[] GetItems();
}
