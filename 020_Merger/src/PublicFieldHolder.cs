/*
 * Lazily yields the value of each public instance field this class declares, cast to mt.
 */
using System.Collections.Generic;
using System.Reflection;

internal sealed class PublicFieldHolder
{
	public IEnumerable<mt> GetFieldValues()
	{
		FieldInfo[] fields = typeof(PublicFieldHolder).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
		foreach (FieldInfo field in fields)
		{
			// Fields are read as enumeration advances, so values reflect their state at that
			// moment.
			yield return (mt)field.GetValue(this);
		}
	}
}
