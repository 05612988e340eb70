/*
 * Wraps a dictionary of content keyed by object identifiers that the caller passes in. It adds
 * lookup, a presence test and a setter for one fixed key, and leaves the indexer to subclasses.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    internal abstract class AttributeMapBase
    {
        /// <summary>
        /// The field keeps the caller's dictionary reference, so SetDefaultEntry writes into that
        /// same dictionary.
        /// </summary>
        private readonly IDictionary<ObjectIdentifier, WritableContent> entries;
        protected internal AttributeMapBase(IDictionary<ObjectIdentifier, WritableContent> entries)
        {
            this.entries = entries;
        }
        public abstract WritableContent this[ObjectIdentifier key] { get; }
        public bool HasDefaultEntry()
        {
            return entries.ContainsKey(ChartRecordKeys.ChartKey066);
        }
        public void SetDefaultEntry(string value)
        {
            // Uses the indexer rather than Add, so an existing value under this key is replaced
            // instead of causing an exception.
            entries[ChartRecordKeys.ChartKey066] = new jkt(value);
        }
        public bool TryGetEntry(ObjectIdentifier key, out WritableContent entry)
        {
            return entries.TryGetValue(key, out entry);
        }
    }
}
