/*
 * Holds a fixed set of category instances that each register themselves by name in a static
 * dictionary while being built; an explicit string cast finds an instance by that name and
 * ToString returns it, so the two round-trip.
 */
namespace DraneZo.LogicalStructure
{
    public sealed class StructureTypeCategory
    {
        readonly string _name;
        readonly string strCategory;

        private StructureTypeCategory(string name, string category)
        {
            _name = name;
            strCategory = category;
            strCategorys[_name] = this;
        }

        /// <summary>
        /// Must stay above the instances: static initializers run in textual order, so the
        /// dictionary exists before their constructors write to it.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, StructureTypeCategory>
            strCategorys = new System.Collections.Generic.Dictionary<string, StructureTypeCategory>();

        public static readonly StructureTypeCategory GroupingElements = new StructureTypeCategory("GroupingElements", "8.4.4 Grouping Elements");
        public static readonly StructureTypeCategory BLSEs = new StructureTypeCategory("BLSEs", "8.4.2 Block-Level Structure Elements");
        public static readonly StructureTypeCategory ILSEs = new StructureTypeCategory("ILSEs", "8.4.3 Inline-Level Structure Elements");
        public static readonly StructureTypeCategory IllustrationElements = new StructureTypeCategory("IllustrationElements", "8.4.5 Illustration Elements");
        public static explicit operator StructureTypeCategory(string name)
        {
            // Matches only the short name: "BLSEs" returns BLSEs, while the section text "8.4.2
            // Block-Level Structure Elements" throws InvalidCastException.
            if (strCategorys.TryGetValue(name, out var category))
                return category;
            throw new System.InvalidCastException();
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
