/*
 * Finds serial nodes by number, tests for their presence, and exposes catalog and info.
 */
#pragma warning disable 1591
internal interface IObjectTable
{
	ISerialNode FindObject(int number);
	ISerialNode GetObjectAt(int number);
	bool HasObject(int number);
	ISerialNode GetCatalog();
	INumericValue GetInfo();
}
