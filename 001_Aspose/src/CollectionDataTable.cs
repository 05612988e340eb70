/*
 * Presents an ICollection to Aspose.Cells as an ICellsDataTable, one row per item and one column
 * per supplied property descriptor. The constructor opens an enumerator; Next advances it, and
 * both indexers read a property value from the current item, so Next must return true before any
 * value is read. BeforeFirst replaces the enumerator to restart from the first item.
 */
using Aspose.Cells;
using System;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;

internal sealed class CollectionDataTable : ICellsDataTable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string[] ColumnNames;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICollection Source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable propertyMap;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IEnumerator enumerator;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PropertyDescriptorCollection properties;

	internal CollectionDataTable(ICollection collection, PropertyDescriptorCollection descriptors, Object state)
	{
		Source = collection;
		properties = descriptors;
		ColumnNames = new String[properties.Count];
		propertyMap = new Hashtable(properties.Count);
		for (int i = 0; i < descriptors.Count; i++)
		{
			// Column names are upper-cased; the name indexer falls back to them when a name is
			// not an original-case key of propertyMap.
			ColumnNames[i] = descriptors[i].Name.ToUpper();
			propertyMap.Add(descriptors[i].Name, descriptors[i]);
		}
		enumerator = Source.GetEnumerator();
	}

	public String[] Columns => ColumnNames;

	public int Count => Source.Count;

	public void BeforeFirst()
	{
		enumerator = Source.GetEnumerator();
	}

	/// <summary>
	/// The index is a position in the descriptor collection, matching the order of Columns.
	/// </summary>
	public Object this[int index] => properties[index].GetValue(enumerator.Current);

	public Object this[String name]
	{
		get
		{
			object descriptor = propertyMap[name];
			if (descriptor == null)
			{
				// Only an exact upper-case match is found here: "NAME" resolves to property
				// "Name", "name" does not.
				int i = Array.IndexOf(ColumnNames, name);
				if (i >= 0) descriptor = properties[i];
			}
			return ((PropertyDescriptor)descriptor).GetValue(enumerator.Current);
		}
	}

	public bool Next()
	{
		if (enumerator == null)
		{
			return false;
		}
		return enumerator.MoveNext();
	}
}
