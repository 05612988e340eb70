/*
 * RootElement sets its class name when constructed and lazily builds a string map from one
 * dictionary entry, then caches that map for later calls.
 */
namespace DraneZo.Structure
{
    using System.Collections.Generic;

    public class RootElement : Element
    {
        private DefaultValueDictionary<string, string> entryMap;
        internal RootElement(IChannelState element, Element parent) : base(element, parent)
        {
            SetClassName(MessageLookup.GetString(1580230644));
        }

        /// <summary>
        /// Collect the entries of the map
        /// </summary>
        /// <returns>Map of entry names to their values</returns>
        internal DefaultValueDictionary<string, string> GetEntryMap()
        {
            // The map is built once. If the dictionary check fails, entryMap stays null and the
            // check runs again on the next call.
            if (entryMap == null && dictionary.__n85f42c72184f5789bbd55058(MessageLookup.GetString(1581101919)))
            {
                entryMap = new DefaultValueDictionary<string, string>();
                // Each value is stored as its ToString text.
                foreach (KeyValuePair<string, IStreamObject> item in dictionary[MessageLookup.GetString(1581101919)].__na9da9eac0c02df734c1add76())
                    entryMap.Add(item.Key, item.Value.ToString());
            }
            // This may be null.
            return entryMap;
        }
    }
}
