/*
 * COM-visible source of a name table, root, scope and settings, loadable from a metadata node or
 * from another source.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind(ElementKind.Class)]
internal interface IResourceSource
{
	aacy GetNameTable();

	euo GetRoot();

	krz GetScope();

	qdq GetSettings();

	void Load(MetadataNodeBase node);

	void Load(jlt source);
}
