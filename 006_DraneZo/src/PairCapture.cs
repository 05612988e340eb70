/*
 * Nested helpers of DictionaryConverter that pair keys with values and write them into the
 * IDictionary shared through DictionaryHolder.
 */
using System.Collections;

#pragma warning disable
internal sealed partial class DictionaryConverter : ITypeResolver2
{
    private sealed class PairCapture
    {
        public bool hasPending;
        public PairState state;

        /// <summary>
        /// state must be assigned before use. The first SetKey or SetValue call stores its argument
        /// in state and sets hasPending, and every later call writes an entry using the stored
        /// counterpart, because hasPending is never reset. For example, SetKey("a") then
        /// SetValue(1) sets dictionary["a"] to 1, and a further SetValue(2) overwrites it with 2.
        /// </summary>
        internal void SetKey(object key)
        {
            if (hasPending)
            {
                state.target.dictionary[key] = state.value;
                return;
            }
            state.key = key;
            hasPending = true;
        }

        internal void SetValue(object value)
        {
            if (hasPending)
            {
                state.target.dictionary[state.key] = value;
                return;
            }
            state.value = value;
            hasPending = true;
        }
    }

    private sealed class PairState
    {
        public object value;
        public object key;
        public DictionaryHolder target;

        internal void CommitKey(object newKey)
        {
            target.dictionary[newKey] = value;
        }

        internal void CommitValue(object newValue)
        {
            target.dictionary[key] = newValue;
        }
    }

    private sealed class DictionaryHolder
    {
        public IDictionary dictionary;
    }
}
#pragma warning restore
