/*
 * Root structure element: it sets a fixed decoded identifier on construction and lazily builds a
 * string map from one entry of its node dictionary.
 */
using System.Collections.Generic;

namespace DraneZo.Structure
{
    /// <summary>
    /// Root element of structure
    /// </summary>
    public class RootElement : Element
    {
        /// <summary>
        /// Cached after the first build; if the key is absent it stays null, so each GetNameMap
        /// call checks again.
        /// </summary>
        private AttributeMap<string, string> roleMapContainer;

        internal RootElement(IListNode document, Element parent) : base(document, parent)
        {
            this.SetIdentifier(StringDecoder.Decode(-1297994852));
        }

        internal AttributeMap<string, string> GetNameMap()
        {
            if (roleMapContainer == null && this.nodeDictionary.ContainsKey(StringDecoder.Decode(-1297326126)))
            {
                roleMapContainer = new AttributeMap<string, string>();
                foreach (KeyValuePair<string, IPdfObject> tuple in this.nodeDictionary[StringDecoder.Decode(-1297326126)].GetParent())
                {
                    // Values are stored by their ToString form.
                    roleMapContainer.Add(tuple.Key, tuple.Value.ToString());
                }
            }
            return roleMapContainer;
        }
    }
}
