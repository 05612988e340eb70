/*
 * COM-visible descriptor giving an item's name, title, nrq kind, ushort index and hidden flag.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropTarget(InteropVersion.Version1)]
internal interface IItemDescriptor
{
	string GetName();

	nrq GetKind();

	string GetTitle();

	ushort GetIndex();

	bool IsHidden();
}
