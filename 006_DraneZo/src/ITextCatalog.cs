/*
 * Names a catalog with a value and description, and returns IErrorInfo entries by index or key.
 */
using DraneZo;
using System.Runtime.CompilerServices;

internal interface ITextCatalog
{
	string GetName();
	string GetValue();
	string GetDescription();
	int GetCount();
	[IndexerName("Item")]
	IErrorInfo this[int index] {
        get;
	}
	IErrorInfo Find(string key);
}
