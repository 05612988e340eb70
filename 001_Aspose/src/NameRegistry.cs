/*
 * Keeps a per-instance Hashtable of names plus plain margin fields. At construction the table is
 * seeded with every entry of a static default list. That list starts with three names, and each is
 * mapped to null.
 */
using System;

using Aspose.Cells;

internal class NameRegistry
{
	private static System.Collections.ArrayList defaultNames = CreateDefaultNames();

	private static System.Collections.ArrayList CreateDefaultNames()
	{
		return new System.Collections.ArrayList(new System.Object[]{
																"SheetID",
																"LABEL",
																"MD5"});

	}

	public static System.Collections.ArrayList GetDefaultNames()
	{
		return defaultNames;
	}
	/// <summary>
	/// Replacing the static list affects only registries created afterwards; existing tables keep
	/// their keys.
	/// </summary>
	public static void SetDefaultNames(System.Collections.ArrayList value)
	{
		defaultNames = value;
	}


	private System.Collections.Hashtable nameTable = new System.Collections.Hashtable();

	public NameRegistry()
	{
		foreach(string item in GetDefaultNames())
		{
			// Hashtable.Add throws ArgumentException on a duplicate key, so the default list must
			// not repeat a name.
			GetNameTable().Add(item,null); 
		}
	}
	
	public System.Collections.Hashtable GetNameTable()
	{
		return this.nameTable;
	}
	public void SetNameTable(System.Collections.Hashtable value)
	{
		this.nameTable = value;
	}

	private float margin;

	internal float TopMargin;

	internal float RightMargin;

	internal float BottomMargin;

	public float GetMargin()
	{
		return this.margin;
	}
	public void SetMargin(float value)
	{
		this.margin = value;
	}
}
