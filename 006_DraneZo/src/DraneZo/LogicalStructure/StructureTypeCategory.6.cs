/*
 * Keeps a closed set of category instances: each constructor call registers itself by name in a
 * shared dictionary, and the explicit string conversion returns the registered instance for a name
 * or throws InvalidCastException.
 */
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents structure element type category as defined in PDF Spec.
	/// <para>Structure type categories: GroupingElements, BlockLevelElements, InlineLevelElements, IllustrationElements.</para></summary>
	/// <seealso cref="P:DraneZo.LogicalStructure.StructureTypeStandard.Category" />
	public sealed class StructureTypeCategory
	{
		/// <summary>
		/// Static initializers run in textual order, so this dictionary must stay declared above
		/// the category fields, or their constructors would write into a null registry.
		/// </summary>
		private static readonly Dictionary<string, StructureTypeCategory> registry = new Dictionary<string, StructureTypeCategory>();

		public static readonly StructureTypeCategory GroupingElements = new StructureTypeCategory(StringDecoder.GetString(391796170), StringDecoder.GetString(391796178));

		public static readonly StructureTypeCategory BlockLevelElements = new StructureTypeCategory(StringDecoder.GetString(391796208), StringDecoder.GetString(391795724));

		public static readonly StructureTypeCategory InlineLevelElements = new StructureTypeCategory(StringDecoder.GetString(391795745), StringDecoder.GetString(391795773));

		public static readonly StructureTypeCategory IllustrationElements = new StructureTypeCategory(StringDecoder.GetString(391795799), StringDecoder.GetString(391795827));

		private readonly string name;
		private readonly string description;

		private StructureTypeCategory(string name, string description)
		{
			this.name = name;
			this.description = description;
			// The indexer overwrites an entry with the same name instead of throwing.
			registry[this.name] = this;
		}

		public static explicit operator StructureTypeCategory(string name)
		{
			// The lookup is ordinal and case-sensitive, and a null name makes TryGetValue throw
			// ArgumentNullException.
			if (registry.TryGetValue(name, out var value))
			{
				return value;
			}
			throw new System.InvalidCastException();
		}

		/// <summary>
		/// Gets the string that represents the current object.
		/// </summary>
		public override string ToString()
		{
			// Returning the name lets the explicit conversion map this text back to the same
			// instance.
			return name;
		}
	}
}
