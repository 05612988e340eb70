/*
 * Stores a base value plus a function that derives the animated value from it on each read. When
 * the base value raises PropertyChanged, the same property-changed notification that the BaseVal
 * setter sends is raised from this object, and Release with disposing true detaches that handler.
 * Clone2 copies the base value and lets the subclass build the new instance through
 * CreateAnimated.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority((PriorityLevel)3)]
internal abstract class AnimatedValue<T> : ICloneableValue
{
    private T baseValue;
    private Func<T, T> animator;

    internal abstract object CreateAnimated(T value, Func<T, T> animator);

    internal AnimatedValue(T value, Func<T, T> animator)
    {
        this.animator = animator;
        baseValue = value;
        INotifyPropertyChanged notifier = baseValue as INotifyPropertyChanged;
        if (notifier != null)
        {
            notifier.PropertyChanged += OnBaseValueChanged;
        }
    }

    [DomName("baseVal")]
    public T BaseVal
    {
        get
        {
            return baseValue;
        }
        set
        {
            BrushBase4.AnimationUtil.SetProperty<T>(this, ref baseValue, value, StringTable5.Lookup(-844916335));
        }
    }

    [DomName("animVal")]
    public virtual T AnimVal
    {
        get
        {
            // The result is not cached: with an animator x => x * 2 and a BaseVal of 3, each read
            // computes 6 again.
            return animator(BaseVal);
        }
    }

    protected override void Release(bool disposing)
    {
        if (disposing)
        {
            INotifyPropertyChanged notifier = baseValue as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged -= OnBaseValueChanged;
            }
        }
    }

    internal override object Clone2()
    {
        T value = baseValue;
        // ICloneable is tried first. A value that implements neither interface is reused as it is,
        // and the animator delegate is shared with the copy.
        if (value is ICloneable)
        {
            value = (T)((ICloneable)value).Clone();
        }
        else if (value is ICloneableValue)
        {
            value = (T)(value as ICloneableValue).Clone2();
        }

        return CreateAnimated(value, animator);
    }

    private void OnBaseValueChanged(object sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(this, StringTable5.Lookup(-844916335));
    }
}
