/*
 * Holds a base value together with a function that derives the animated value from it, so AnimVal
 * is recomputed from BaseVal on each read. If the base value raises PropertyChanged, the handler
 * reports it under the name "baseVal". The subscription is made in the constructor and removed in
 * DisposeCore. CreateInstance copies the base value where it can, then hands the copy and the same
 * function to the subclass's CloneWith.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

///<summary>Attribute that will be animated has to be passed to this constructor, their BaseVal's are stored here.</summary>
[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.GenericInterface)]
internal abstract class AnimatedValue<T0> : FlaggedDisposable
{
    private T0 baseValue;
    /// <summary>
    /// Maps the base value to the animated value; AnimVal calls it on every read.
    /// </summary>
    private Func<T0, T0> animValueFactory;

    /// <summary>
    /// Subclasses build the copy from the given base value and factory; CreateInstance is the only
    /// caller shown.
    /// </summary>
    abstract internal object CloneWith(T0 p0, Func<T0, T0> p1);

    internal AnimatedValue(T0 a, Func<T0, T0> b)
    {
        INotifyPropertyChanged iNotifyPropertyChanged = default;
        animValueFactory = b;
        baseValue = a;
        // The cast through object lets any T0, value or reference type, be tested for the
        // interface. A null base value, or one without INotifyPropertyChanged, gets no
        // subscription.
        var iNotifyPropertyChanged2 = (object) baseValue as INotifyPropertyChanged;
        if (iNotifyPropertyChanged2 != null)
        {
            iNotifyPropertyChanged = iNotifyPropertyChanged2;
        }

        if (iNotifyPropertyChanged != null)
        {
            iNotifyPropertyChanged.PropertyChanged += OnBaseValueChanged;
        }
    }

    [Tag("baseVal")]
    public T0 BaseVal
    {
        get
        {
            return baseValue;
        }

        set
        {
            ObservableModel.ObservableExtensions.SetProperty(
                this,
                ref baseValue,
                value,
                "baseVal");
        }
    }

    [Tag("animVal")]
    public virtual T0 AnimVal
    {
        get
        {
            // No caching: the factory runs on each access, so AnimVal reflects a changed BaseVal
            // at once and costs one factory call per read.
            var value = animValueFactory(BaseVal);
            return value;
        }
    }

    protected override void DisposeCore(bool disposing)
    {
        INotifyPropertyChanged iNotifyPropertyChanged = default;
        // The handler is detached only on the managed path (disposing true), and only from the
        // value held in baseValue at that time.
        if (disposing)
        {
            var iNotifyPropertyChanged2 = (object) baseValue as INotifyPropertyChanged;
            if (iNotifyPropertyChanged2 != null)
            {
                iNotifyPropertyChanged = iNotifyPropertyChanged2;
            }

            if (iNotifyPropertyChanged != null)
            {
                iNotifyPropertyChanged.PropertyChanged -= OnBaseValueChanged;
            }
        }
    }

    internal override object CreateInstance()
    {
        var t0 = baseValue;
        // ICloneable is tried before FlaggedDisposable.CreateInstance. Any other value, including
        // null, goes to CloneWith as it is.
        if ((object) t0 is ICloneable iCloneable)
        {
            t0 = (T0) iCloneable.Clone();
        }
        else if ((object) t0 is FlaggedDisposable disposable)
        {
            t0 = (T0) disposable.CreateInstance();
        }

        // The copy shares this instance's factory delegate.
        return CloneWith(t0, animValueFactory);
    }

    private void OnBaseValueChanged(object a, PropertyChangedEventArgs b)
    {
        LogUnreleased(this, "baseVal");
    }
}
