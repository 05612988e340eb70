/*
 * Describes one property: a root definition, an initial value definition, a completion flag, and
 * untyped reader and writer invokers. Builder2 fills these in fluently on its Target. It wraps
 * typed getter and setter delegates in small adapter classes whose methods fit the
 * object-and-argument-array shape that DelegateInvoker takes. The adapters cast the target and the
 * array elements back to their declared types, so the layout of the array matters: indexed
 * accessors expect the index first, and setters expect the value after it.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;

internal sealed class PropertyDefinition : ItemNode
{
    /// <summary>
    /// Set through WithInitialValue or WithInitialValueDatum on the builder; stays null until then.
    /// </summary>
    private NodeDefinition rootValue;
    /// <summary>
    /// Set only by MarkComplete; no builder call clears it.
    /// </summary>
    private bool complete;
    private DelegateInvoker reader;
    private DelegateInvoker writer;

    internal NodeDefinition GetRootValue() => this.rootValue;

    protected void SetRootValue(NodeDefinition a) => this.rootValue = a;

    internal bool IsComplete() => this.complete;

    private void SetComplete(bool a) => this.complete = a;

    internal DelegateInvoker GetReader() => this.reader;

    private void SetReader(DelegateInvoker a) => this.reader = a;

    internal DelegateInvoker GetWriter() => this.writer;

    private void SetWriter(DelegateInvoker a) => this.writer = a;

    internal sealed class Builder2 : NamedElement2.ValueHolder<PropertyDefinition>
    {
        public PropertyDefinition.Builder2 WithName(string a)
        {
            this.Target.SetName(a);
            return this;
        }

        /// <summary>
        /// The byte is passed to GetOrCreateBinding&lt;T&gt; on the session's registry, and the
        /// resulting definition becomes the root, just as with WithValueDatum.
        /// </summary>
        public PropertyDefinition.Builder2 WithValue<T>(byte a)
        {
            return this.WithValueDatum(DocumentSession2.GetRegistry().GetOrCreateBinding<T>(a));
        }

        public PropertyDefinition.Builder2 WithValueDatum(NodeDefinition a)
        {
            this.Target.SetRoot(a);
            return this;
        }

        public PropertyDefinition.Builder2 WithInitialValue<T>(byte a)
        {
            return this.WithInitialValueDatum(DocumentSession2.GetRegistry().GetOrCreateBinding<T>(a));
        }

        public PropertyDefinition.Builder2 WithInitialValueDatum(NodeDefinition a)
        {
            this.Target.SetRootValue(a);
            return this;
        }

        public PropertyDefinition.Builder2 MarkComplete()
        {
            this.Target.SetComplete(true);
            return this;
        }

        /// <summary>
        /// Sets only the reader; a writer set by an earlier WithAccessors call stays in place.
        /// </summary>
        public PropertyDefinition.Builder2 WithGetter<T, TValue>(System.Func<T, TValue> a)
        {
            PropertyDefinition.Builder2.GetterAdapter<T, TValue> adapter = new PropertyDefinition.Builder2.GetterAdapter<T, TValue>();
            adapter.Getter = a;
            this.Target.SetReader(new DelegateInvoker(new System.Func<object, object[], object>(adapter.InvokeGetter)));
            return this;
        }

        /// <summary>
        /// Replaces both invokers; the setter reads the new value from the first array element.
        /// </summary>
        public PropertyDefinition.Builder2 WithAccessors<T, TValue>(
          System.Func<T, TValue> a,
          System.Action<T, TValue> b)
        {
            PropertyDefinition.Builder2.AccessorAdapter<T, TValue> adapter = new PropertyDefinition.Builder2.AccessorAdapter<T, TValue>();
            adapter.Getter = a;
            adapter.Setter = b;
            this.Target.SetReader(new DelegateInvoker(new System.Func<object, object[], object>(adapter.InvokeGetter)));
            this.Target.SetWriter(new DelegateInvoker(new System.Action<object, object[]>(adapter.InvokeSetter)));
            return this;
        }

        public PropertyDefinition.Builder2 WithGetter<T, TIndex, TValue>(
          System.Func<T, TIndex, TValue> a)
        {
            PropertyDefinition.Builder2.IndexedGetterAdapter<T, TIndex, TValue> adapter = new PropertyDefinition.Builder2.IndexedGetterAdapter<T, TIndex, TValue>();
            adapter.Getter = a;
            this.Target.SetReader(new DelegateInvoker(new System.Func<object, object[], object>(adapter.InvokeGetter)));
            return this;
        }

        /// <summary>
        /// The writer expects the index at element 0 and the value at element 1, so for an array
        /// holding 3 and x, the setter is called with index 3 and value x.
        /// </summary>
        public PropertyDefinition.Builder2 WithAccessors<T, TIndex, TValue>(
          System.Func<T, TIndex, TValue> a,
          System.Action<T, TIndex, TValue> b)
        {
            PropertyDefinition.Builder2.IndexedAccessorAdapter<T, TIndex, TValue> adapter = new PropertyDefinition.Builder2.IndexedAccessorAdapter<T, TIndex, TValue>();
            adapter.Getter = a;
            adapter.Setter = b;
            this.Target.SetReader(new DelegateInvoker(new System.Func<object, object[], object>(adapter.InvokeGetter)));
            this.Target.SetWriter(new DelegateInvoker(new System.Action<object, object[]>(adapter.InvokeSetter)));
            return this;
        }

        /// <summary>
        /// Each call appends a new RenderOptions4 item, so repeating a name adds a second entry
        /// rather than replacing the first.
        /// </summary>
        public PropertyDefinition.Builder2 WithDefinition(string a, NodeDefinition b)
        {
            PropertyDefinition.Builder2.NamedValueBinder binder = new PropertyDefinition.Builder2.NamedValueBinder();
            binder.name = a;
            binder.definition = b;
            this.Target.GetItems().Add(new RenderOptions4(new System.Action<RenderOptions4.RenderOptionsBuilder>(binder.Bind)));
            return this;
        }

        internal sealed class GetterAdapter<T0, T1>
        {
            public System.Func<T0, T1> Getter;

            /// <summary>
            /// The argument array is ignored. A target of the wrong type fails the cast with
            /// InvalidCastException, and a null target fails when T0 is a value type.
            /// </summary>
            internal object InvokeGetter(object a, object[] b) => this.Getter((T0) a);
        }

        internal sealed class AccessorAdapter<T0, T1>
        {
            public System.Func<T0, T1> Getter;
            public System.Action<T0, T1> Setter;

            internal object InvokeGetter(object a, object[] b) => this.Getter((T0) a);

            internal void InvokeSetter(object a, object[] b) => this.Setter((T0) a, (T1) b[0]);
        }

        internal sealed class NamedValueBinder
        {
            public string name;
            public NodeDefinition definition;

            /// <summary>
            /// Passed to RenderOptions4 as its builder callback; it applies the stored name, and
            /// the stored definition as the channel.
            /// </summary>
            internal void Bind(RenderOptions4.RenderOptionsBuilder x) => x.WithName(this.name).WithChannel(this.definition);
        }

        internal sealed class IndexedGetterAdapter<T0, T1, T2>
        {
            public System.Func<T0, T1, T2> Getter;

            /// <summary>
            /// Only the first element of the array is read, and it is used as the index.
            /// </summary>
            internal object InvokeGetter(object a, object[] b) => this.Getter((T0) a, (T1) b[0]);
        }

        internal sealed class IndexedAccessorAdapter<T0, T1, T2>
        {
            public System.Func<T0, T1, T2> Getter;
            public System.Action<T0, T1, T2> Setter;

            internal object InvokeGetter(object a, object[] b) => this.Getter((T0) a, (T1) b[0]);

            internal void InvokeSetter(object a, object[] b) => this.Setter((T0) a, (T1) b[0], (T2) b[1]);
        }
    }
}
