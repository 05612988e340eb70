/// <summary>
/// Maps one item to another item.
/// </summary>
internal interface IPropertyMapper { Item MapProperty(Item item); }
