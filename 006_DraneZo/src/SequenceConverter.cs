/*
 * Maps each T1 item of a source sequence through the abstract per-item Resolve, adding the results
 * in order to a Collector, then returns whatever Finish makes of that list. First and Second
 * return items 0 and 1 of the list that __n239081240f4a52041fe794af yields, cast to ItemList5<T0>.
 */
using System.Collections.Generic;

abstract class SequenceConverter<T0, T1>
: ResolverBase4<IEnumerable<T0>, IEnumerable<T1>>
{
    protected abstract T0 Resolve(T1 fil_item);

    protected abstract ItemList5<T0> Finish(ItemList5<T0> fil_list);

    protected override IEnumerable<T0> Resolve(IEnumerable<T1> fil_source)
    {
        Collector r_dest = new Collector();

        using (var r_en = fil_source.GetEnumerator())
        {
            //イテレータを回す
            while (r_en.MoveNext())
            {
                r_dest.ecui(this.Resolve(r_en.Current));
            }
        }

        return this.Finish(r_dest);
    }

    /// <summary>
    /// 先頭要素を取得する
    /// </summary>
    /// <returns>先頭要素</returns>
    public T0 First()
    {
        return ((ItemList5<T0>)this.__n239081240f4a52041fe794af())[0];
    }

    /// <summary>
    /// 2番目の要素を取得する
    /// </summary>
    /// <returns>2番目の要素</returns>
    public T0 Second()
    {
        return ((ItemList5<T0>)this.__n239081240f4a52041fe794af())[1];
    }

    internal sealed class Collector
    : ItemList5<T0>
    {
        /// <summary>
        /// クローンを作成する
        /// </summary>
        /// <returns>それ自身のシャローコピー</returns>
        internal override object Copy()
        {
            // MemberwiseClone makes a shallow copy, so the clone shares any referenced objects
            // with the original.
            return this.MemberwiseClone();
        }
    }

}
