namespace Aspose.Finance.Xbrl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    /// <summary>
    /// A collection of type <see cref="XbrlInstance">XbrlInstance</see>
    /// </summary>
    /// <example>
    /// 
    /// Handling all the available instances.
    /// 
    /// <code>
    /// //read a file
    /// XbrlDocument xbrlDoc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
    /// //number of instances
    /// Console.WriteLine("Number of XbrlInstances = " + xbrlDoc.XbrlInstances.Count);
    /// 
    /// //iterate and read
    /// foreach (XbrlInstance inst in xbrlDoc.XbrlInstances)
    /// {
    ///     //number of children
    ///     foreach (Fact fact in inst.Facts)
    ///     {
    ///         Console.WriteLine("Fact Type," + fact.Type);
    ///     }
    /// }
    /// </code>
    /// </example>
    public class XbrlInstanceCollection : IEnumerable<XbrlInstance>
    {
        /// <summary>
        /// Owns the instance list. Every instance created through Add is tied to xbrlDocument.
        /// </summary>
        private List<XbrlInstance> list;
        private XbrlDocument xbrlDocument;

        internal XbrlInstanceCollection(XbrlDocument xbrlDocument)
        {
            this.list = new List<XbrlInstance>();
            this.xbrlDocument = xbrlDocument;
        }

        internal List<XbrlInstance> GetInstanceList()
        {
            return this.list;
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        public XbrlDocument XbrlDocument
        {
            get
            {
                return this.xbrlDocument;
            }
        }

        /// <summary>
        /// Returns the number of instances in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// Gets the instance at the specified index, or replaces the one there.
        /// </summary>
        public XbrlInstance this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                // The setter replaces the instance at the index, so the count stays the same
                // and later items keep their positions.
                list[index] = value;
            }
        }

        /// <summary>
        /// Adds a new instance into the collection.
        /// </summary>
        /// <returns>The index of the new instance.</returns>
        public int Add()
        {
            this.list.Add(new XbrlInstance(this.xbrlDocument));
            // Returns the zero-based index of the appended instance, for example 0 for the first.
            return list.Count - 1;
        }

        internal void AddInstance(XbrlInstance instance)
        {
            this.list.Add(instance);
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        public System.Collections.Generic.IEnumerator<XbrlInstance> GetEnumerator()
        {
            // Enumerates the underlying list directly, so changing the collection during foreach
            // throws.
            return (System.Collections.Generic.IEnumerator<XbrlInstance>)list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
