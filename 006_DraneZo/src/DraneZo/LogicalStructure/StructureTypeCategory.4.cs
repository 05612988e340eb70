/*
 * Creates a fixed set of category objects, one per static field, and registers each by name in a
 * shared dictionary as it is constructed. A name string is turned back into its instance by the
 * explicit cast, and ToString gives the name back. Each category exists only once, so other code
 * can compare categories by reference.
 */
namespace DraneZo.LogicalStructure
{
    public sealed class StructureTypeCategory
    {
      
        private readonly string name;

        private readonly string description;

        private StructureTypeCategory(string name, string description)
        {
            this.name = name;
            this.description = description;
            // Registration runs during static initialization; if two instances shared a name, the
            // one constructed later would replace the earlier one in the lookup.
            StructureTypeCategory.categories[this.name] = this;
        }

        /// <summary>
        /// This must stay above the instances because static initializers run in text order, and
        /// the constructors write to this dictionary.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, StructureTypeCategory> categories = new System.Collections.Generic.Dictionary<string, StructureTypeCategory>();

        public static readonly StructureTypeCategory GroupingElements = new StructureTypeCategory(StringDecoder.cnxq(-1297486576), StringDecoder.cnxq(-1297486104));

        public static readonly StructureTypeCategory BLSEs = new StructureTypeCategory(StringDecoder.cnxq(-1297486130), StringDecoder.cnxq(-1297486118));

        public static readonly StructureTypeCategory ILSEs = new StructureTypeCategory(StringDecoder.cnxq(-1297486145), StringDecoder.cnxq(-1297486197));

        public static readonly StructureTypeCategory IllustrationElements = new StructureTypeCategory(StringDecoder.cnxq(-1297486227), StringDecoder.cnxq(-1297486263));

        public static explicit operator StructureTypeCategory(string name)
        {
            StructureTypeCategory result;
            if (!StructureTypeCategory.categories.TryGetValue(name, out result))
            {
                // An unknown name throws instead of returning null.
                throw new System.InvalidCastException();
            }
            return result;
        }

        /// <summary>
        /// Returns the registered name, so casting this string back yields the same instance as
        /// long as names are distinct.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }
    }
}
