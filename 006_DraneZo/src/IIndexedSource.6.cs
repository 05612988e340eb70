/// <summary>
/// Integer collection of padding-state items, joinable into a string either by index range or by
/// endpoint items.
/// </summary>
internal interface IIndexedSource : IIntCollection
{
	IPaddingState RemoveItem(int index);

	IPaddingState GetItem(int index);

	IPageSource2 GetSource();

	string Join(int start, int end);

	string Join(IPaddingState start, IPaddingState end);
}
