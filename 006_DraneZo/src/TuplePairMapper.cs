/*
 * Abstract converter from a (T2, T3) tuple to a (T0, T1) tuple: Convert fetches one updater per
 * input type and passes them with the input to the subclass's Transform.
 */
using System;
using System.ComponentModel;

internal abstract partial class TuplePairMapper<T0, T1, T2, T3>
    : ConverterBase2<Tuple<T0, T1>, Tuple<T2, T3>>
{
    protected abstract Tuple<T0, T1> Transform(Tuple<T2, T3> context, Func<T2, T2> updateA, Func<T3, T3> updateB);

    protected override Tuple<T0, T1> Convert(Tuple<T2, T3> context)
    {
        var updateA = GetUpdater<T2>();
        var updateB = GetUpdater<T3>();

        return Transform(context, updateA, updateB);
    }

    protected override INotifyPropertyChanged[] GetNotifiers(object value)
    {
        var tuple = value as Tuple<T0, T1>;
        if (tuple == null)
        {
            // A null value or one of another type yields no notifiers.
            return new INotifyPropertyChanged[0];
        }

        // Always two entries; an item that does not implement INotifyPropertyChanged appears as
        // null.
        return new INotifyPropertyChanged[]
        {
            tuple.Item1 as INotifyPropertyChanged,
            tuple.Item2 as INotifyPropertyChanged
        };
    }
}
