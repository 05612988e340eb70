/*
 * Keeps a per-thread chain of key bindings. SetValue swaps in a scope whose evaluator adds the
 * binding, and GetValue reads a key back through a temporary holder.
 */
using System;

internal sealed partial class ContextScope2 : IDisposable
{
        /// <summary>
        /// ThreadStatic, so each thread sees only its own scope, and the field starts as null on
        /// every thread.
        /// </summary>
        [ThreadStatic]
        private static ContextScope2 current;

        private readonly IEvaluator evaluator;

        private ContextScope2(IEvaluator func) { evaluator = func; }

        private static readonly ContextScope2 defaultScope = new ContextScope2();

        public static IValueHolder5<T> CreateSink<T>()
        {
            return new ValueHolder17<T>();
        }

        public static ContextScope2 GetCurrent()
        {
            if (current == null)
                current = defaultScope;
            return current;
        }

        public static void SetCurrent(ContextScope2 f)
        {
            current = f;
        }

        internal static object GetValue(BindingKey key)
        {
            // Reads the field directly rather than calling GetCurrent, so on a thread that never
            // set a scope this returns null.
            if (current == null) return null;
            var box = new ValueHolder26<object>();
            current.evaluator.Evaluate(key, box);
            return box.Value;
        }
        internal static void SetValue(BindingKey entry, object value)
        {
            if (current != null)
            {
                var box = new ValueHolder26<object>();
                // Skips rebinding when the key already resolves to the same object reference.
                if (current.evaluator.Evaluate(entry, box) && box.Value == value)
                    return;
            }

            IEvaluator env;
            if (current != null)
            {
                env = current.evaluator.Bind(entry, value);
            }
            else
            {
                env = ObservableMaps.Of(entry, value);
            }
            // Dispose is empty, so the replaced scope is not restored.
            current = new ContextScope2(env);
        }

        public void Dispose()
        {
        }
}
