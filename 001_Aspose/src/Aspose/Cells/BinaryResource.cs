/*
 * Holds a named binary resource: a name, a list of string pairs and a byte array. Build returns
 * the same instance, so the object serves as its own builder result.
 */
using System.Collections.Generic;

namespace Aspose.Cells
{
    internal sealed class BinaryResource : IBuilder
    {
        readonly string name;
        readonly IList<StringPair2> items;
        readonly byte[] data;

        /// <summary>
        /// Gives the resource an empty item list by passing a new list to the full constructor.
        /// </summary>
        public BinaryResource(string name, byte[] data)
            : this(name, (IList<StringPair2>)new List<StringPair2>(), data)
        {

        }

        public BinaryResource(string name, IList<StringPair2> items, byte[] data)
        {
            this.name = name;
            // The caller's list is copied, so later changes to it do not reach this resource; a
            // null list throws from the List constructor. The data array is kept by reference.
            this.items = new List<StringPair2>(items);
            this.data = data;
        }

        public string GetName()
        {
            return name;
        }

        public IList<StringPair2> GetItems()
        {
            return items;
        }

        public byte[] GetData()
        {
            return data;
        }

        public BinaryResource Build() => this;
    }
}
