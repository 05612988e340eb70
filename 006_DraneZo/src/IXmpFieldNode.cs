/*
 * XML node handler that holds XmpField entries, with add, remove by ns, and a read-only flag.
 */
using DraneZo;

internal interface IXmpFieldNode : IXmlNodeHandler
{
	IXmlNameResolver Schema();

	XmpFieldType FieldType();

	XmpField Field();

	XmpField[] Fields();

	bool IsReadOnly();

	void AddField(XmpField xmpField);

	void RemoveField(string ns);
}
