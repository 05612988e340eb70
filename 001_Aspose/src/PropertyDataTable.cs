/*
 * Presents an ICollection of objects as a row-by-row table for Aspose.Cells. Each column is one of
 * the given properties, and cell values are read by reflection from the enumerator's current item.
 * Count comes straight from the collection. BeforeFirst restarts iteration with a fresh
 * enumerator, and Next must return true before either indexer reads a row.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using Aspose.Cells;

internal sealed class PropertyDataTable : ICellsDataTable
{
	internal PropertyDataTable(ICollection collection, PropertyInfo[] properties)
	{
		this.source = collection;
		this.properties = properties;
		this.columnNames = new string[this.properties.Length];
		this.propertyMap = new Hashtable(this.properties.Length);
		for (int i = 0; i < properties.Length; i++)
		{
			this.columnNames[i] = properties[i].Name;
			this.propertyMap[properties[i].Name] = properties[i];
			// Lookups by name match either the exact property name or its all-lowercase form; any
			// other casing returns null. When two names collide, such as "Name" and "name", the
			// later property wins.
			this.propertyMap[properties[i].Name.ToLower()] = properties[i];
		}
		this.enumerator = this.source.GetEnumerator();
	}

	public string[] Columns
	{
		get
		{
			return this.columnNames;
		}
	}

	public int Count
	{
		get
		{
			return this.source.Count;
		}
	}

	public void BeforeFirst()
	{
		this.enumerator = this.source.GetEnumerator();
	}

	public object this[int columnIndex]
	{
		get
		{
			// Reads from enumerator.Current, so this is valid only after Next has returned true.
			return this.properties[columnIndex].GetValue(this.enumerator.Current, null);
		}
	}

	public object this[string columnName]
	{
		get
		{
			PropertyInfo propertyInfo = (PropertyInfo)this.propertyMap[columnName];
			if (propertyInfo == null)
			{
				return null;
			}
			return propertyInfo.GetValue(this.enumerator.Current, null);
		}
	}

	public bool Next()
	{
		// A null enumerator reports no more rows instead of throwing.
		return this.enumerator != null && this.enumerator.MoveNext();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string[] columnNames;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICollection source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable propertyMap;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IEnumerator enumerator;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PropertyInfo[] properties;
}
