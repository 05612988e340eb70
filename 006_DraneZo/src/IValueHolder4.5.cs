/// <summary>
/// IPage extension holding one object item with get and set.
/// </summary>
internal interface IValueHolder4 : IPage
{
	object GetItem();
	void SetItem(object item);
}
