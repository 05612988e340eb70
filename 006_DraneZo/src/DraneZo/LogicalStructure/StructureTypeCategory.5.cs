/*
 * Defines a closed set of four structure categories as singleton instances, registered by tag in a
 * static dictionary. A category can be looked up from its string by explicit cast, and code
 * elsewhere compares categories by reference.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
	public sealed class StructureTypeCategory
	{
		private readonly string tag;

		private readonly string lang;

		private static readonly Dictionary<string, StructureTypeCategory> mapping;

		public static readonly StructureTypeCategory GroupingElements;

		public static readonly StructureTypeCategory BLSEs;

		public static readonly StructureTypeCategory ILSEs;

		public static readonly StructureTypeCategory IllustrationElements;

		private StructureTypeCategory(string tag, string language)
		{
			this.tag = tag;
			lang = language;
			// Registers the instance; a later instance with the same tag would replace the earlier
			// dictionary entry.
			mapping[this.tag] = this;
		}

		static StructureTypeCategory()
		{
			// Must be created before the four instances, since each constructor writes into it.
			mapping = new Dictionary<string, StructureTypeCategory>();
			GroupingElements = new StructureTypeCategory(StringTable.GetString(-1696535577), StringTable.GetString(-1696535601));
			BLSEs = new StructureTypeCategory(StringTable.GetString(-1696535767), StringTable.GetString(-1696535779));
			ILSEs = new StructureTypeCategory(StringTable.GetString(-1696535686), StringTable.GetString(-1696535698));
			IllustrationElements = new StructureTypeCategory(StringTable.GetString(-1696535740), StringTable.GetString(-1696536408));
		}

		/// <summary>
		/// An unknown name throws InvalidCastException; lookup is by exact, case-sensitive string.
		/// </summary>
		public static explicit operator StructureTypeCategory(string name)
		{
			StructureTypeCategory value;
			if (mapping.TryGetValue(name, out value))
			{
				return value;
			}
			throw new InvalidCastException();
		}

		public override string ToString()
		{
			return tag;
		}
	}
}
