/*
 * Script value collection that reports its length as a uint. A debugger proxy lists its items as
 * an array.
 */
using System.Diagnostics;

[DebuggerTypeProxy(typeof(ObjectSet.DebugView))]
internal sealed class ObjectSet : ScriptValueCollection
{
    internal uint GetCount()
    {
        return GetLength();
    }

    private sealed class DebugView
    {
        private readonly ObjectSet set;

        public DebugView(ObjectSet set)
        {
            this.set = set;
        }

        /// <summary>
        /// Fills an array sized by GetLength with the items in enumeration order, for display in
        /// the debugger.
        /// </summary>
        public ScriptValue2[] ToArray()
        {
            ScriptValue2[] items = new ScriptValue2[(int)set.GetLength()];
            int index = 0;
            foreach (ScriptValue2 item in set)
            {
                items[index++] = item;
            }
            return items;
        }
    }
}
