using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents the category of type of structural element.
    /// </summary>
    public sealed class StructureTypeCategory
    {
        /// <summary>
        /// Each category exists as a single instance, created only through the private constructor.
        /// This is why the reference comparisons in StructureTypeStandard.CanContainChild are
        /// reliable.
        /// </summary>
        private readonly string tag;
        private readonly string ns;

        /// <summary>
        /// Stores the types by their category name
        /// </summary>
        private static readonly Dictionary<string, StructureTypeCategory> category = new Dictionary<string, StructureTypeCategory>();

        /// <summary>
        /// Stores structure types of group elements
        /// </summary>
        public static readonly StructureTypeCategory GroupingElements = new StructureTypeCategory("GroupingElements", "http://ns.adobe.com/pdf/default/1.0");
        /// <summary>
        /// Stores structure types of block-level structure elements
        /// </summary>
        public static readonly StructureTypeCategory BLSEs = new StructureTypeCategory("BLSEs", "http://ns.adobe.com/pdf/default/1.0");
        /// <summary>
        /// Stores structure types of inline-level structure elements
        /// </summary>
        public static readonly StructureTypeCategory ILSEs = new StructureTypeCategory("ILSEs", "http://ns.adobe.com/pdf/default/1.0");
        /// <summary>
        /// Stores structure types of illustration elements
        /// </summary>
        public static readonly StructureTypeCategory IllustrationElements = new StructureTypeCategory("IllustrationElements", "http://ns.adobe.com/pdf/default/1.0");

        /// <summary>
        /// Registers the new instance in the shared name map. Static initializers run in text
        /// order, and the map is declared above the public instances, so it already exists when the
        /// first instance reaches this line. If the map were declared below them, type
        /// initialization would fail. A repeated name replaces the earlier entry.
        /// </summary>
        private StructureTypeCategory(string tag, string ns)
        {
            this.tag = tag;
            this.ns = ns;

            category[this.tag] = this;
        }

        /// <summary>
        /// Returns the structure type from the category by its name
        /// </summary>
        /// <param name="name">Category name</param>
        public static explicit operator StructureTypeCategory(string name)
        {
            // The lookup is case-sensitive. An unknown name throws InvalidCastException. A null
            // name makes TryGetValue throw ArgumentNullException.
            if (category.TryGetValue(name, out StructureTypeCategory structureTypeCategory))
            {
                return structureTypeCategory;
            }
            else
            {
                throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Overridden ToString
        /// </summary>
        /// <returns>Category name</returns>
        public override string ToString()
        {
            return this.tag;
        }
    }
}
