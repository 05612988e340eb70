/*
 * Adapts a converter between tuple pairs so that subclasses receive one mapping function per input
 * item. It also reports which output items can raise change notifications.
 */
using System;
using System.ComponentModel;

internal abstract class TuplePairBase<T0, T1, T2, T3> : ConverterBase<Tuple<T0, T1>, Tuple<T2, T3>> {
    protected abstract Tuple<T0, T1> __n6034f39ef2bf73c6ec1ccdef(Tuple<T2, T3> value, Func<T2, T2> first, Func<T3, T3> second);

    protected override Tuple<T0, T1> __n6034f39ef2bf73c6ec1ccdef(Tuple<T2, T3> value) {
        // The two functions come from cmqj, one for each input item type.
        return this.__n6034f39ef2bf73c6ec1ccdef(value, this.cmqj<T2>(), this.cmqj<T3>());
    }

    /// <summary>
    /// Returns an empty array for null or for a value that is not a pair. Otherwise the array
    /// always has two slots, with null where an item does not implement INotifyPropertyChanged.
    /// </summary>
    protected override INotifyPropertyChanged[] GetNotifiers(object value) {
        Tuple<T0, T1> pair = value as Tuple<T0, T1>;
        if (pair == null) {
            return new INotifyPropertyChanged[0];
        }
        return new INotifyPropertyChanged[] { (object)pair.Item1 as INotifyPropertyChanged, (object)pair.Item2 as INotifyPropertyChanged };
    }
}
