/*
 * Wraps an OptionsStore as a 1-based collection of Option objects, each a new wrapper around
 * OptionData from the store. Lookups by index go through get(int), which checks the range
 * 1..Count, and lookups by name return null when the store has no match. The internal Add, Remove
 * and Select pass straight to the store, and Option's setters write to the OptionData it wraps.
 */
using PdfConversion;
using System;
using System.Collections;

namespace DraneZo.InteractiveFeatures.Forms
{
    public sealed class OptionCollection : System.Collections.ICollection, System.Collections.IEnumerable
    {
        /// <summary>
        /// position is a 0-based cursor and Current reads store index position + 1, so with 3
        /// options the positions 0, 1, 2 read indices 1, 2, 3, and the MoveNext that brings
        /// position to 3 returns false.
        /// </summary>
        private class OptionEnumerator : IEnumerator
        {
            private OptionsStore store;

            private int position = -1;

            public OptionEnumerator(OptionsStore store)
            {
                this.store = store;
            }

            public bool MoveNext()
            {
                if (Document.smethod_3(this.position + 2))
                {
                    return false;
                }
                return ++this.position < this.store.vmethod_0();
            }

            public void Reset()
            {
                // -1 is the spot before the first option, matching the initial value.
                this.position = -1;
            }

            public object Current
            {
                get
                {
                    Document.smethod_4(this.position + 1);
                    return new Option(this.store.vmethod_1(this.position + 1));
                }
            }
        }

        private readonly object syncRoot = new object();

        private OptionsStore store;

        public Option this[int index]
        {
            get
            {
                return this.@get(index);
            }
        }

        public Option this[string name]
        {
            get
            {
                return this.@get(name);
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }

        public int Count
        {
            get
            {
                // Read from store.vmethod_0 on every call, so it follows Add and Remove without
                // caching.
                return this.store.vmethod_0();
            }
        }

        internal OptionCollection(OptionsStore store)
        {
            this.store = store;
        }

        internal void Remove(string name)
        {
            this.store.method_1(name);
        }

        internal void Add(string name, string value)
        {
            this.store.method_2(name, value);
        }

        internal void Select(string name)
        {
            this.store.method_3(name);
        }

        /// <summary>
        /// The array type must be exactly object[] or Option[]; options are written from index
        /// onward in enumeration order, so index 2 with two options fills slots 2 and 3.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            if (array.GetType() != typeof(object[]) && array.GetType() != typeof(Option[]))
            {
                throw new System.ArgumentException("Array can be only Object[] or Option[].");
            }
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    Option option = (Option)enumerator.Current;
                    array.SetValue(option, index++);
                }
            }
            finally
            {
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new OptionCollection.OptionEnumerator(this.store);
        }

        /// <summary>
        /// Indices start at 1: zero, negatives and anything above Count throw
        /// IndexOutOfRangeException, so with 3 options get(3) is the last valid call.
        /// </summary>
        public Option @get(int index)
        {
            if (index <= 0 || index > this.Count)
            {
                throw new System.IndexOutOfRangeException("Invalid index: index should be in the range [1..n] where n equals to the options count.");
            }
            Document.smethod_4(index);
            return new Option(this.store.vmethod_1(index));
        }

        /// <summary>
        /// Returns null when the store finds no option of that name; otherwise a new Option
        /// wrapper.
        /// </summary>
        public Option @get(string name)
        {
            OptionData data = this.store.vmethod_2(name);
            if (data == null)
            {
                return null;
            }
            return new Option(data);
        }
    }

    /// <summary>
    /// Holds no state of its own: each property reads or writes the wrapped OptionData directly.
    /// </summary>
    public sealed class Option
    {
        internal OptionData data;

        public string Value
        {
            get
            {
                return this.data.vmethod_0();
            }
            set
            {
                this.data.vmethod_1(value);
            }
        }

        public string Name
        {
            get
            {
                return this.data.vmethod_2();
            }
            set
            {
                this.data.vmethod_3(value);
            }
        }

        public bool Selected
        {
            get
            {
                return this.data.vmethod_4();
            }
            set
            {
                this.data.vmethod_5(value);
            }
        }

        public int Index
        {
            get
            {
                return this.data.vmethod_6();
            }
        }

        internal Option(OptionData data)
        {
            this.data = data;
        }

        internal bool IsSelectedRaw()
        {
            return this.data.method_0();
        }
    }
}
