/*
 * Holds a name and a ShortValue source, and exposes them as two config nodes: "PathOp" for the
 * name and "Segment" for the source. It has no property entries.
 */
using System.Collections.Generic;

namespace DraneZo.Implicit
{
	internal sealed class NamedValueProvider : IGlyphTables
	{
		private string name;

		private ShortValue source;

		internal string GetName()
		{
			return name;
		}

		internal void SetName(string value)
		{
			name = value;
		}

		internal ShortValue GetSource()
		{
			return source;
		}

		internal void SetSource(ShortValue value)
		{
			source = value;
		}

		public PropertyEntry2[] GetTablesA()
		{
			return new PropertyEntry2[0];
		}

		public ConfigNode2[] GetTablesB()
		{
			// Nodes are built from the current fields on each call.
			List<ConfigNode2> list = new List<ConfigNode2>();
			list.Add(new ConfigNode2("PathOp", name));
			list.Add(new ConfigNode2("Segment", source));
			return list.ToArray();
		}
	}
}
