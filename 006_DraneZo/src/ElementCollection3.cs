/*
 * Counts the values in a collection and shows them in the debugger as a flat array. DebugView,
 * attached through DebuggerTypeProxy, copies the collection's items into an array sized by the
 * same count GetCount returns.
 */
using System.Diagnostics;

/// <summary>
/// Represents a collection of values.
/// </summary>
[DebuggerTypeProxy(typeof(ElementCollection3.DebugView))]
internal sealed class ElementCollection3 : CollectionBase
{
    #region Methods

    #region Public

    /// <summary>
    /// Gets the count of the values in the collection.
    /// </summary>
    internal uint GetCount()
    {
        return this.__n08ccca77b43c87e5e0e2fdee();
    }
    #endregion

    #endregion

    private sealed class DebugView
    {
        private readonly ElementCollection3 collection;

        public DebugView(ElementCollection3 collection)
        {
            this.collection = collection;
        }

        /// <summary>
        /// RootHidden lists the array's elements directly under the collection instead of under an
        /// Items node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public Value2[] Items
        {
            get { return this.ToArray(); }
        }

        public Value2[] ToArray()
        {
            // The array is sized from the count before enumerating, so enumeration must yield at
            // most that many values.
            Value2[] items = new Value2[(int)this.collection.__n08ccca77b43c87e5e0e2fdee()];
            int index = 0;
            foreach (Value2 item in this.collection)
            {
                items[index++] = item;
            }
            return items;
        }
    }
}
