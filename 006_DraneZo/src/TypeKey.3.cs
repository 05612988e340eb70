/*
 * A serializable key whose name is one fixed string-table entry.
 */
using System;
[Serializable]
internal sealed class TypeKey : KeyedBase
{
	public override string GetKeyName()
	{
		return StringTable.Get(391231360);
	}
}
