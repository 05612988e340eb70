/// <summary>
/// Table of IPageSettings rows reachable by index, with string keys looked up by row and column.
/// </summary>
internal interface IIndexedTable : ITableBase
{
	IPageSettings GetAt(int index);

	IPageSettings GetItem(int index);

	IMetadataSource2 GetKeys();

	string GetKey(int row, int column);

	string GetKey(IPageSettings row, IPageSettings column);
}
