/*
 * Holds a list of style sheets for a DomDocument and makes reads wait for loading. The indexer and
 * the enumerator both block, polling every 10 ms, until the sheet being read has its Loaded flag
 * set. Every stored StyleSheet must also be a CssParent, because each read casts it to reach
 * LoadState. Add and Remove change the list without waiting.
 */
using System;
using System.Collections.Generic;

#pragma warning disable

internal sealed class ItemCollection25 : ObservableModel, IRuleCollection2, IStyleSheetCollection, IEnumerable<StyleSheet>, System.Collections.IEnumerable
{
    private DomDocument document;
    private List<StyleSheet> list = new List<StyleSheet>();

    public ItemCollection25(DomDocument document)
    {
        this.document = document;
    }

    public int Length => this.list.Count;

    public IEnumerator<StyleSheet> GetEnumerator()
    {
        return new ItemEnumerator(this.list);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public StyleSheet this[int i]
    {
        get
        {
            // The cast throws if the item is not a CssParent. The wait has no timeout, so another
            // thread must set the Loaded flag.
            var sheet = (CssParent)(object)this.list[i];

            if (!sheet.LoadState.IsSet(CssParent.LoadFlags.Loaded))
            {
                WaitUntilLoaded(sheet);
            }
            return this.list[i];
        }
    }

    public void Remove(StyleSheet result)
    {
        List<StyleSheet> _list = this.list;
        StyleSheet result1 = result;

        // Removing a sheet that is not in the list does nothing, and the result is not used.
        bool value = _list.Remove(result1);
    }

    public void Add(StyleSheet result)
    {
        this.list.Add(result);
    }

    public override Type GetInterfaceType()
    {
        return typeof(IStyleSheetCollection);
    }

    /// <summary>
    /// Returns true as soon as one sheet is not yet loaded. It returns false when all sheets are
    /// loaded or the list is empty, and it never waits.
    /// </summary>
    public bool IsEmpty()
    {
        bool hasToWait = false;

        foreach (StyleSheet item in this.list)
        {
            if (!((CssParent)(object)item).LoadState.IsSet(CssParent.LoadFlags.Loaded))
            {
                hasToWait = true;
                break;
            }
        }

        return hasToWait;
    }

    /// <summary>
    /// Blocks the calling thread in 10 ms sleeps until the flag is set.
    /// </summary>
    private static void WaitUntilLoaded(CssParent sheet)
    {
        while (!sheet.LoadState.IsSet(CssParent.LoadFlags.Loaded))
        {
            System.Threading.Thread.Sleep(10);
        }
    }

    private sealed class ItemEnumerator : IEnumerator<StyleSheet>, System.Collections.IEnumerator, IDisposable, IEnumerator<IStyleSheet>
    {
        /* Fields */
        private IEnumerator<StyleSheet> enumerator;

        /* Constructors */
        public ItemEnumerator(IList<StyleSheet> collection)
        {
            this.enumerator = collection.GetEnumerator();
        }

        /* Methods */
        public void Dispose()
        {
            this.enumerator = null;
        }

        /// <summary>
        /// Waits only after a successful move, so Current is a loaded sheet whenever MoveNext
        /// returns true.
        /// </summary>
        public bool MoveNext()
        {
            bool result = this.enumerator.MoveNext();

            if (result)
            {
                var sheet = (CssParent)(object)this.Current;
                if (!sheet.LoadState.IsSet(CssParent.LoadFlags.Loaded))
                {
                    WaitUntilLoaded(sheet);
                }
            }

            return result;
        }

        public void Reset()
        {
            this.enumerator.Reset();
        }

        /* Properties */
        IStyleSheet System.Collections.Generic.IEnumerator<IStyleSheet>.Current
        {
            get
            {
                return this.Current;
            }
        }

        public StyleSheet Current
        {
            get
            {
                return this.enumerator.Current;
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
    }
}
