/*
 * Gives names, values, type names and labels by index, and also labels by name.
 */
using System;

internal interface ILabelProvider
{
	Int32 GetCount();

	String GetNameAt(Int32 index);

	String GetValueAt(Int32 index);

	String GetTypeNameAt(Int32 index);

	String GetLabel(Int32 index);

	String GetLabel(String name);
}
