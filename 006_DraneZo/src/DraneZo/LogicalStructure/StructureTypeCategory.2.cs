using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Container element structure type
    /// </summary>
    public sealed class StructureTypeCategory
    {
        /// <summary>
        /// Static initializers run in textual order. This registry must stay above the category
        /// fields, because each constructor adds itself here and would find the field still null if
        /// it were declared later.
        /// </summary>
        private static readonly Dictionary<string, StructureTypeCategory> names = new Dictionary<string, StructureTypeCategory>();

        /// <summary>
        /// Grouping Elements
        /// </summary>
        public static readonly StructureTypeCategory GroupingElements = new StructureTypeCategory("Grouping Elements", "Nonillustration Elements");
        /// <summary>
        /// Block-level Structure Elements
        /// </summary>
        public static readonly StructureTypeCategory BLSEs = new StructureTypeCategory("BLSEs", "Nonillustration Elements");
        /// <summary>
        /// Inline-Level Structure Elements
        /// </summary>
        public static readonly StructureTypeCategory ILSEs = new StructureTypeCategory("ILSEs", "Nonillustration Elements");
        /// <summary>
        /// Illustration Elements
        /// </summary>
        public static readonly StructureTypeCategory IllustrationElements = new StructureTypeCategory("Illustration Elements", "Nonillustration Elements");

        private readonly string mname;
        private readonly string container;


        private StructureTypeCategory(string name, string container)
        {
            this.mname = name;
            this.container = container;

            // Indexer assignment: a repeated name replaces the earlier entry instead of throwing.
            names[mname] = this;
        }

        /// <summary>
        /// Get StructureTypeCategory from name.
        /// </summary>
        /// <param name="name">Name of category</param>
        /// <returns>StructureTypeCategory.</returns>
        public static explicit operator StructureTypeCategory(string name)
        {
            StructureTypeCategory category;
            // The lookup uses the default case-sensitive comparer. An unknown name throws
            // InvalidCastException, and a null name throws ArgumentNullException from TryGetValue.
            if (names.TryGetValue(name, out category))
                return category;

            throw new System.InvalidCastException();
        }

        /// <summary>
        /// Return name of the structure category.
        /// </summary>
        /// <returns>Name to the structure category.</returns>
        public override string ToString()
        {
            return mname;
        }
    }
}
