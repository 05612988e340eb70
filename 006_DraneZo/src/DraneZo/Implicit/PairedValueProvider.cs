/*
 * Holds a report section and an argument descriptor set through its setters. It exposes them as
 * two config nodes with fixed paths, first then second, and has no property entries.
 */
namespace DraneZo.Implicit
{
	internal sealed class PairedValueProvider : IGlyphTables
	{
		private ReportSection3 first;

		private ArgumentDescriptor second;

		internal ReportSection3 GetFirst()
		{
			return first;
		}

		internal void SetFirst(ReportSection3 value)
		{
			first = value;
		}

		internal ArgumentDescriptor GetSecond()
		{
			return second;
		}

		internal void SetSecond(ArgumentDescriptor value)
		{
			second = value;
		}

		public PropertyEntry2[] GetTablesA()
		{
			return new PropertyEntry2[0];
		}

		public ConfigNode2[] GetTablesB()
		{
			// A new array is built on each call from the getters' current values.
			ConfigNode2[] array = new ConfigNode2[2];
			array[0] = new ConfigNode2("X", "Shared.Point.X", GetFirst(), "ExplicitPoint.Shared.Point.X");
			array[1] = new ConfigNode2("X", "Shared.Point.Y", GetSecond(), "ExplicitPoint.Shared.Point.X");
			return array;
		}
	}
}
