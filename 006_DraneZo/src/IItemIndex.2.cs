using DraneZo;
/// <summary>
/// Looks up form fields of a document: all of them, by name, or descriptor.
/// </summary>
internal interface IItemIndex
{
  IFormDocument GetDocument();

  IFormField[] GetAllItems();

  IFormField[] GetItemsByName(string name);

  FieldDescriptor GetItemInfo(IFormField field);
}
