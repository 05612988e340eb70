namespace DraneZo.Generator {
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Globalization;


    /// <summary>
    /// Represents the document JavaScripts.
    /// </summary>
    /// <seealso cref="System.Collections.CollectionBase" />
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class JavaScripts : CollectionBase
    {
        /// <summary>
        /// An empty culture name gives the invariant culture, so ID matching does not change with
        /// the current thread's culture.
        /// </summary>
        private static CultureInfo ciStringComparer = new CultureInfo(string.Empty);

        /// <summary>
        /// Adds empty <see cref="JavaScript"/> instance to the collection.
        /// </summary>
        /// <returns><see cref="JavaScript"/> object.</returns>
        public JavaScript Add()
        {

            JavaScript js = new JavaScript();
            this.Add(js);
            return js;
        }

        /// <summary>
        /// Adds <see cref="JavaScript"/> object.
        /// </summary>
        /// <param name="script"><see cref="JavaScript"/> object.</param>
        public void Add(JavaScript script)
        {
            this.List.Add(script);
        }

        /// <summary>
        /// Adds <see cref="JavaScript"/> object.
        /// </summary>
        /// <param name="script"><see cref="JavaScript"/> object.</param>
        /// <returns><see cref="JavaScript"/> object.</returns>
        public JavaScript Add(string script)
        {
            JavaScript js = new JavaScript(script);
            this.Add(js);
            return js;
        }

        /// <summary>
        /// Gets and sets <see cref="JavaScript"/> object by its index.
        /// </summary>
        /// <value>The <see cref="DraneZo.Generator.JavaScript"/>.</value>
        public JavaScript this[int index]
        {
            get
            {
                // Indexes outside 0 to Count - 1 throw ArgumentException carrying the index, not
                // ArgumentOutOfRangeException.
                if (index >= 0 && index < this.Count)
                {
                    return (JavaScript)(this.List[index]);
                }
                else
                {
                    throw new ArgumentException(ArrayByte.ConvertToString(new uint[] { 0x12afe132, 0xca9c76ec, 0x468dcfd4 }) + index.ToString());
                }
            }
            set
            {
                // The setter only replaces an existing slot and never grows the list; Count itself
                // is rejected.
                if (index >= 0 && index < this.Count)
                {
                    this.List[index] = value;
                }
                else
                {
                    throw new ArgumentException(ArrayByte.ConvertToString(new uint[] { 0x12afe132, 0xca9c76ec, 0x468dcfd4 }) + index.ToString());
                }
            }
        }

        /// <summary>
        /// Gets and sets <see cref="JavaScript"/> object by its ID.
        /// </summary>
        /// <value>The <see cref="DraneZo.Generator.JavaScript"/>.</value>
        public JavaScript this[string jsID]
        {
            // Returns the first script whose ID matches exactly, case included, or null when none
            // does; a later duplicate ID is never reached.
            get
            {
                JavaScript js = null;
                foreach (JavaScript j in this)
                {
                    if (string.Compare(j.ID, jsID, false, JavaScripts.ciStringComparer) == 0)
                    {
                        js = j;
                        break;
                    }
                }
                if (js != null)
                {
                    return js;
                }
                else
                {
                    return null;
                }
            }
            set
            {

                JavaScript script = null;
                foreach (JavaScript js in this)
                {
                    // Matching is case-sensitive, so IDs differing only in letter case count as
                    // different scripts.
                    if (string.Compare(js.ID, jsID, false, JavaScripts.ciStringComparer) == 0)
                    {
                        script = js;
                        break;
                    }
                }

                // A missing ID or a null value leaves the collection unchanged, with no exception
                // and nothing added.
                if (script != null && value != null)
                {
                    // IndexOf looks up the matched object itself, so the slot replaced is the
                    // first match found above.
                    this.List[this.List.IndexOf(script)] = value;
                }
            }
        }

        /// <summary>
        /// Inserts <see cref="JavaScript"/> object by its index.
        /// </summary>
        /// <param name="index">Number of JavaScript to insert.</param>
        /// <param name="js"><see cref="JavaScript"/> object to insert.</param>
        public void Insert(int index, JavaScript js)
        {
            // Unlike the indexer, Count is allowed here, so inserting at Count appends to the end.
            if (index >= 0 && index <= this.Count)
            {
                this.List.Insert(index, js);
            }
            else
            {
                throw new ArgumentException(ArrayByte.ConvertToString(new uint[] { 0x3a21c249, 0xe6b083ac }) + index.ToString());
            }
        }

        /// <summary>
        /// Removes <see cref="JavaScript"/> object.
        /// </summary>
        /// <param name="jsToRemove"><see cref="JavaScript"/> object to remove.</param>
        public void Remove(Cell jsToRemove)
        {
            // Removal goes by object equality, so an object not in the list leaves it unchanged
            // without error.
            this.List.Remove(jsToRemove);

        }

        /// <summary>
        /// Gets index of the specific <see cref="JavaScript"/> object.
        /// </summary>
        /// <param name="js"><see cref="JavaScript"/> object.</param>
        /// <returns>Index of <see cref="JavaScript"/> object.</returns>
        public int IndexOf(JavaScript js)
        {
            return this.List.IndexOf(js);
        }
    }
}
