/*
 * Root node of the structure tree: it sets its role once at construction and builds a
 * string-to-string map from one dictionary entry on first request.
 */
namespace DraneZo.Structure
{
    /// <summary>
    /// Represents root node of the logical structure tree (document tagging tree).
    /// </summary>
    public class RootElement : Element
    {
        private SchemaDictionary<string, string> parentTree = null;

        internal RootElement(IFlowNode parentTreeRoot, Element parent)
            : base(parentTreeRoot, parent)
        {
            Role(StringTable5.Lookup(-845039235));
        }

        internal SchemaDictionary<string, string> GetStringMap()
        {
            // Built lazily and cached; if the entry is absent the field stays null, so every call
            // rechecks and returns null.
            if (parentTree == null && Dict.Contains(StringTable5.Lookup(-844108846)))
            {
                parentTree = new SchemaDictionary<string, string>();
                foreach (var entry in Dict[StringTable5.Lookup(-844108846)].AsDictionary())
                {
                    parentTree.Add(entry.Key, entry.Value.ToString());
                }
            }

            return parentTree;
        }
    }
}
