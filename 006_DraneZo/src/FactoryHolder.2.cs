/*
 * Holds a replaceable delegate that turns a Descriptor into a ypl. By default the delegate ignores
 * its argument and returns a new ypl.
 */
using System;

internal sealed class FactoryHolder
{
    private Func<Descriptor, ypl> factory;

    public FactoryHolder()
    {
        // The default delegate is built the first time a holder is constructed and cached in a
        // static field, so later holders reuse that same delegate instance.
        if (FactoryDefaults.CachedFactory == null)
        {
            FactoryDefaults.CachedFactory = new Func<Descriptor, ypl>(FactoryDefaults.Instance.CreateDefault);
        }
        this.factory = FactoryDefaults.CachedFactory;
    }

    internal Func<Descriptor, ypl> GetFactory()
    {
        return this.factory;
    }

    /// <summary>
    /// The new delegate affects only this holder and leaves the shared default alone.
    /// </summary>
    internal void SetFactory(Func<Descriptor, ypl> a)
    {
        this.factory = a;
    }

    [Serializable]
    private sealed class FactoryDefaults
    {
        public static Func<Descriptor, ypl> CachedFactory;

        public static readonly FactoryDefaults Instance = new FactoryDefaults();

        internal ypl CreateDefault(Descriptor a)
        {
            return new ypl();
        }
    }
}
