/*
 * Exposes a color entry's name, description, wrapped item, unsigned 16-bit index and default flag
 * to COM and script callers.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptAccess(ScriptAccessKinds.Default)]
internal interface IColorInfo
{
	string GetName();

	ItemWrapper GetItem();

	string GetDescription();

	ushort GetIndex();

	bool IsDefault();
}
