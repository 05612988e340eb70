/// <summary>
/// Exposes an ItemCollection along with a count that can be read and set.
/// </summary>
internal interface IIndexedList{
ItemCollection GetItems();int GetCount();void SetCount(int count);}
