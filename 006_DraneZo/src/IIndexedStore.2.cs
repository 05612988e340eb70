/// <summary>
/// Sets and gets a MarkerInfo by integer index; the setter also takes a replace flag.
/// </summary>
internal interface IIndexedStore
{
	void SetItem(int index, MarkerInfo item, bool replace);

	MarkerInfo GetItem(int index);
}
