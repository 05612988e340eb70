/// <summary>
/// DeferredSequence builds a lazily read sequence of T0 from any number of sources, each mapped by
/// a selector and optionally filtered. Each AddSource or AddFilteredSource call stores its source,
/// selector and filter in a new Stage and registers one of that stage's factory methods; no source
/// is read at that point. GetEnumerator calls every registered factory in the order they were added
/// and hands the resulting enumerators to ChainedEnumerator2. Each enumeration pass therefore gets
/// fresh enumerators over the sources. The nested Cache holds delegates per T0, so they are created
/// once and shared.
/// </summary>
internal sealed class DeferredSequence<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{
    private readonly System.Collections.Generic.List<System.Func<System.Collections.Generic.IEnumerator<T0>>> producers;

    public DeferredSequence()
    {
        producers = new System.Collections.Generic.List<System.Func<System.Collections.Generic.IEnumerator<T0>>>();
    }

    public DeferredSequence(System.Collections.Generic.IEnumerable<T0> source, System.Func<T0, bool> filter) : this()
    {
        // The identity selector is stored in a static field the first time it is needed, and later
        // constructions reuse it.
        System.Func<T0, T0> identity = DeferredSequence<T0>.Cache.Identity;
        if (identity == null)
        {
            identity = item => item;
            DeferredSequence<T0>.Cache.Identity = identity;
        }
        this.AddFilteredSource<T0>(source, identity, filter);
    }

    public void AddSource<T>(System.Collections.Generic.IEnumerable<T> source, System.Func<T, T0> selector)
    {
        this.AddFilteredSource<T>(source, selector, null);
    }

    public void AddFilteredSource<T>(System.Collections.Generic.IEnumerable<T> source, System.Func<T, T0> selector, System.Func<T, bool> filter)
    {
        // A new Stage for each call captures that call's source, selector and filter, so later
        // additions cannot overwrite earlier ones.
        var stage = new DeferredSequence<T0>.Stage<T>();
        stage.Source = source;
        stage.Selector = selector;
        stage.Filter = filter;
        // A null filter picks the select-only stream, which avoids calling a predicate for each
        // item.
        if (stage.Filter == null)
        {
            producers.Add(stage.CreateSelectStream);
            return;
        }
        producers.Add(stage.CreateFilteredStream);
    }

    public System.Collections.Generic.IEnumerator<T0> GetEnumerator()
    {
        System.Func<System.Func<System.Collections.Generic.IEnumerator<T0>>, System.Collections.Generic.IEnumerator<T0>> toEnumerator = DeferredSequence<T0>.Cache.ToEnumerator;
        if (toEnumerator == null)
        {
            toEnumerator = new System.Func<System.Func<System.Collections.Generic.IEnumerator<T0>>, System.Collections.Generic.IEnumerator<T0>>(DeferredSequence<T0>.Cache.Instance.InvokeProducer);
            DeferredSequence<T0>.Cache.ToEnumerator = toEnumerator;
        }
        // ToList runs every factory right away, so all per-source enumerators exist before the
        // first item is read. With no sources added, the chain gets an empty list.
        return new ChainedEnumerator2<T0>(System.Linq.Enumerable.ToList<System.Collections.Generic.IEnumerator<T0>>(System.Linq.Enumerable.Select<System.Func<System.Collections.Generic.IEnumerator<T0>>, System.Collections.Generic.IEnumerator<T0>>(producers, toEnumerator)));
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    [System.Serializable]
    private sealed class Cache
    {
        public static System.Func<T0, T0> Identity;

        public static System.Func<System.Func<System.Collections.Generic.IEnumerator<T0>>, System.Collections.Generic.IEnumerator<T0>> ToEnumerator;

        public static readonly DeferredSequence<T0>.Cache Instance = new DeferredSequence<T0>.Cache();

        internal System.Collections.Generic.IEnumerator<T0> InvokeProducer(System.Func<System.Collections.Generic.IEnumerator<T0>> producer)
        {
            return producer();
        }
    }

    private sealed class Stage<T1>
    {
        public System.Collections.Generic.IEnumerable<T1> Source;

        public System.Func<T1, T0> Selector;

        public System.Func<T1, bool> Filter;

        internal System.Collections.Generic.IEnumerator<T0> CreateSelectStream()
        {
            return new SelectWhereEnumerator<T1, T0>(Source, Selector);
        }

        internal System.Collections.Generic.IEnumerator<T0> CreateFilteredStream()
        {
            return new SelectWhereEnumerator<T1, T0>(Source, Selector, Filter);
        }
    }
}
