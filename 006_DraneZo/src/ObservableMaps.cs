/*
 * Builds immutable key-to-value maps: Bind never changes the map it is called on but returns a map
 * with the key set, or removed when the value is null. Empty stands for no bindings, and Of and
 * FromPairs create populated maps. Evaluate looks a key up and writes the result into the holder,
 * using null when the key is absent.
 */
using System.Collections.Generic;

internal static partial class ObservableMaps
{
    public static readonly IEvaluator Empty = new EmptyMap();

    public static IEvaluator Of(BindingKey key, object value)
    {
        var items = new KeyValuePair<BindingKey, object>[]
        {
            new KeyValuePair<BindingKey, object>(key, value)
        };

        return FromPairs(items);
    }

    public static IEvaluator FromPairs(KeyValuePair<BindingKey, object>[] items)
    {
        return new PopulatedMap(items);
    }

    private sealed class EmptyMap : IEvaluator
    {
        public IEvaluator Bind(BindingKey key, object value)
        {
            if (value == null)
            {
                // Binding null means removal, and there is nothing to remove from an empty map.
                return this;
            }

            return Of(key, value);
        }

        public bool Evaluate(BindingKey key, ValueHolder26<object> holder)
        {
            holder.Value = null;

            return false;
        }
    }

    private sealed partial class PopulatedMap : Dictionary<BindingKey, object>, IEvaluator
    {
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so the pairs passed in must have distinct keys.
        /// </summary>
        public PopulatedMap(KeyValuePair<BindingKey, object>[] items) : base(items.Length)
        {
            var count = items.Length;
            var index = 0;

            while (index < count)
            {
                var item = items[index];
                Add(item.Key, item.Value);
                index++;
            }
        }

        public IEvaluator Bind(BindingKey key, object value)
        {
            var count = Count;
            var existing = ContainsKey(key);

            if (value != null)
            {
                // The capacity grows by one only for a new key. For example, binding a new key
                // into a three-entry map sizes the copy for 4, while rebinding an existing key
                // keeps 3.
                var newMap = new PopulatedMap(count + (!existing ? 1 : 0));

                foreach (var item in this)
                {
                    newMap[item.Key] = item.Value;
                }

                // Assigning after the copy overwrites an existing entry, which replaces its value.
                newMap[key] = value;

                return newMap;
            }
            else
            {
                if (existing)
                {
                    // Removing from a one-entry map yields an empty PopulatedMap with capacity 0,
                    // not the shared Empty instance.
                    var newMap = new PopulatedMap(count - 1);

                    foreach (var item in this)
                    {
                        // Skipping uses the dictionary's key comparer, as ContainsKey above does.
                        if (Comparer.Equals(key, item.Key))
                        {
                            continue;
                        }

                        newMap[item.Key] = item.Value;
                    }

                    return newMap;
                }

                // The key is absent, so removing it changes nothing and the same map is returned.
                return this;
            }
        }

        public bool Evaluate(BindingKey key, ValueHolder26<object> holder)
        {
            object value;
            var found = TryGetValue(key, out value);
            // When the key is missing, TryGetValue outputs null, so the holder is cleared.
            holder.Value = value;

            return found;
        }
    }
}
