/*
 * Registers subscribers for type triples. Each subscriber is indexed by the triple's first type
 * and, when there is one, also by its third type. Drain reports whether a third-type key had any
 * subscribers and empties its list. Every subscriber shares the one holder made from the mixer in
 * the constructor.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class SubscriptionBinder : ArrayObject
{
    private readonly ContextState state;
    private readonly ValueHolder22 holder;
    /// <summary>
    /// Entries here do not keep their keys alive: once a first-type value is collected, its
    /// subscriber list goes with it.
    /// </summary>
    private readonly ConditionalWeakTable<ScriptValue2, List<SubscriptionBinder.Subscriber>> subscribersByFirst = new ConditionalWeakTable<ScriptValue2, List<SubscriptionBinder.Subscriber>>();
    /// <summary>
    /// Holds its keys strongly, and draining empties a list but keeps its key.
    /// </summary>
    private readonly Dictionary<ScriptValue2, List<SubscriptionBinder.Subscriber>> subscribersByThird = new Dictionary<ScriptValue2, List<SubscriptionBinder.Subscriber>>();

    public SubscriptionBinder(Context6 context, ContextState state, IColorMixer mixer) : base(context)
    {
        this.state = state;
        this.holder = context.Holders.Create(mixer);
    }

    public static void Ignore(IColorMixer mixer)
    {
    }

    public void Register(TypeTriple triple)
    {
        Subscriber subscriber = new Subscriber(this.holder);
        // GetOrCreateValue makes an empty list the first time a first type is seen.
        this.subscribersByFirst.GetOrCreateValue(triple.GetFirstType()).Add(subscriber);
        // Triples with no third type are indexed only by their first type, so Drain never finds
        // them.
        if (triple.GetThirdType() != null)
        {
            List<Subscriber> list;
            if (!this.subscribersByThird.TryGetValue(triple.GetThirdType(), out list))
            {
                list = new List<Subscriber>();
                this.subscribersByThird[triple.GetThirdType()] = list;
            }

            list.Add(subscriber);
        }
    }

    /// <summary>
    /// Returns false for an unknown key. Otherwise it returns true only if the list was non-empty,
    /// then clears it. For example, registering two triples with the same third type and draining
    /// it twice gives true, then false.
    /// </summary>
    public ScriptValue2 Drain(ScriptValue2 key)
    {
        List<Subscriber> list;
        if (!this.subscribersByThird.TryGetValue(key, out list))
        {
            return (ScriptValue2)false;
        }

        bool hasAny = list.Count > 0;
        list.Clear();
        return (ScriptValue2)hasAny;
    }

    private sealed class Subscriber
    {
        private readonly ValueHolder22 holder;

        public Subscriber(ValueHolder22 holder)
        {
            this.holder = holder;
        }
    }
}
