/*
 * Node in the tree of JSON property names built from header rows. Each node registers itself with
 * its parent, stores its name JSON-quoted through the shared name table, and builds a dotted
 * FullName of raw names below the root.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Cells.Json
{
	internal class JsonHeaderLabel
	{
		internal string Name;

		internal string FullName;

		internal int Level;

		internal JsonHeaderLabel Parent;

		internal List<JsonHeaderLabel> Attributes;

		internal bool _IsDataSet;

		internal int _Offset;

		internal JsonValueType Type = JsonValueType.IsNull;

		internal JsonHeaderLabel(JsonHeaderLabel parent, string name, int level, int offset, JsonNameTable jsonNameTable)
		{
			Parent = parent;
			Name = jsonNameTable.Add(JsonWriter.ToJsonStringValue(name));
			Level = level;
			_Offset = offset;
			if (parent != null)
			{
				if (parent.Attributes == null)
				{
					parent.Attributes = new List<JsonHeaderLabel>();
				}
				parent.Attributes.Add(this);
			}
			if (parent != null)
			{
				FullName = ((parent.FullName != null) ? (parent.FullName + "." + name) : name);
			}
		}

		/// <summary>
		/// Marks this label and every ancestor up to the root, so a tree walk reaches the leaves
		/// that hold data.
		/// </summary>
		internal void SetDataFlag()
		{
			_IsDataSet = true;
			for (JsonHeaderLabel jsonHeaderLabel = Parent; jsonHeaderLabel != null; jsonHeaderLabel = jsonHeaderLabel.Parent)
			{
				jsonHeaderLabel._IsDataSet = true;
			}
		}
	}
}
