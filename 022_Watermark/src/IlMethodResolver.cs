/*
 * Keeps the state for stepping through a method body read as code bytes from a module: a position
 * and length in the code, an evaluation stack, local and argument value holders, a current and a
 * return value, and a stack of offset entries. Opcode bytes are looked up in a static table of
 * OpcodeEntry records whose EmitAction receives a resolver and a value holder. Static dictionaries
 * hold invoke handlers, method ids, method and token lookups, and are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

internal sealed partial class IlMethodResolver
{
    /// <summary>
    /// Signature of a cached call: a target and an argument array go in, and the result comes back
    /// as object; invokers stores one per MethodKey.
    /// </summary>
    private delegate object InvokeHandler(object target, object[] arguments);

    private sealed class DisposableSlot : IDisposable
    {
        public ObjectSource Cursor;

        public StreamTextReader Source;

        public StreamWrapperBase Wrapper;

        public long Position;

        /// <summary>
        /// Source is disposed but kept, while Wrapper is disposed and cleared, so a repeated call
        /// disposes Source again but skips Wrapper. Cursor and Position are left unchanged.
        /// </summary>
        public void Dispose()
        {
            IDisposable disposable = Source;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            if (Wrapper != null)
            {
                Wrapper.Dispose();
                Wrapper = null;
            }
        }
    }

    private delegate void EmitAction(IlMethodResolver resolver, ValueHolderBase value);

    private struct OpcodeEntry
    {
        public readonly byte Opcode;

        public readonly EmitAction Emitter;

        /// <summary>
        /// The opcode byte is read from the key once, so the entry no longer depends on the key
        /// afterwards.
        /// </summary>
        public OpcodeEntry(CompositeKey key, EmitAction emitter)
        {
            Opcode = key.GetCode();
            Emitter = emitter;
        }
    }

    private sealed class NameTypePair
    {
        private string name;

        private Type type;
    }

    private sealed class KeyValueComparer<T0> : IComparer<KeyValuePair<int, T0>>
    {
        private readonly System.Comparison<T0> comparison;

        public KeyValueComparer(System.Comparison<T0> comparison)
        {
            this.comparison = comparison;
        }

        /// <summary>
        /// Orders by the supplied comparison of values first and breaks ties by key in descending
        /// order.
        /// </summary>
        public int Compare(KeyValuePair<int, T0> s, KeyValuePair<int, T0> x)
        {
            int num = comparison(s.Value, x.Value);

            if (num == 0)
            {
                // For example, with equal values, (1, v) against (2, v) returns 2.CompareTo(1) =
                // 1, so the pair with key 2 sorts first.
                return x.Key.CompareTo(s.Key);
            }

            return num;
        }
    }

    private struct StackEntry
    {
        private readonly uint offset;

        private readonly object value;

        /// <summary>
        /// An entry made with only an offset carries a null value.
        /// </summary>
        public StackEntry(uint offset)
        {
            this.offset = offset;
            value = null;
        }

        public StackEntry(uint offset, object value)
        {
            this.offset = offset;
            this.value = value;
        }
    }

    private partial struct MethodKey : IEquatable<MethodKey>
    {
        private readonly MethodBase method;

        private readonly bool isVirtual;

        public MethodKey(MethodBase method, bool isVirtual)
        {
            this.method = method;
            this.isVirtual = isVirtual;
        }

        /// <summary>
        /// A bool hashes to 1 when true and 0 when false, so the virtual and non-virtual keys for
        /// the same method differ only in the lowest bit.
        /// </summary>
        public override int GetHashCode()
        {
            var num = GetMethod().GetHashCode();
            var num2 = IsVirtual();
            num ^= num2.GetHashCode();

            return num;
        }

        public override bool Equals(object s)
        {
            if (s is MethodKey)
            {
                var key = (MethodKey)s;

                return Equals(key);
            }

            return false;
        }

        /// <summary>
        /// Two keys are equal only when they hold the same MethodBase by == and the same virtual
        /// flag, which keeps the two flag variants apart in invokers.
        /// </summary>
        public bool Equals(MethodKey s)
        {
            return GetMethod() == s.GetMethod() && IsVirtual() == s.IsVirtual();
        }
    }

    private struct BoolHolder
    {
        public bool IsSet;
    }

    private static partial class RuntimeFeatureFlags
    {
        public static readonly bool IsSupported;

        /// <summary>
        /// Runs once, on first use of the class. Any exception from Detect is treated as
        /// unsupported instead of failing the type initializer.
        /// </summary>
        static RuntimeFeatureFlags()
        {
            try
            {
                IsSupported = Detect();
            }
            catch
            {
                IsSupported = false;
            }
        }
    }

    /// <summary>
    /// Void and value-returning delegate types for zero to nine parameters. The cache maps a method
    /// to a type and MethodInfo pair.
    /// </summary>
    private static class GenericDelegates
    {
        internal delegate void Action0();

        internal delegate void Action1<in T0>(T0 p0);

        internal delegate void Action7<in T0, in T1, in T2, in T3, in T4, in T5, in T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);

        internal delegate void Action8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate void Action2<in T0, in T1>(T0 p0, T1 p1);

        internal delegate void Action9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate void Action4<in T0, in T1, in T2, in T3>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate void Action3<in T0, in T1, in T2>(T0 p0, T1 p1, T2 p2);

        internal delegate void Action5<in T0, in T1, in T2, in T3, in T4>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

        internal delegate void Action6<in T0, in T1, in T2, in T3, in T4, in T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T3 Func3<in T0, in T1, in T2, out T3>(T0 p0, T1 p1, T2 p2);

        internal delegate T4 Func4<in T0, in T1, in T2, in T3, out T4>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate T5 Func5<in T0, in T1, in T2, in T3, in T4, out T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

        internal delegate T7 Func7<in T0, in T1, in T2, in T3, in T4, in T5, in T6, out T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);

        internal delegate T6 Func6<in T0, in T1, in T2, in T3, in T4, in T5, out T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T8 Func8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, out T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate T9 Func9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8, out T9>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate T0 Func0<out T0>();

        internal delegate T1 Func1<in T0, out T1>(T0 p0);

        internal delegate T2 Func2<in T0, in T1, out T2>(T0 p0, T1 p1);

        private static readonly Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>> cache = new Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>>();
    }

    private static class MethodInfoCache
    {
        private static readonly Dictionary<MethodBase, MethodInfo> methods = new Dictionary<MethodBase, MethodInfo>();
    }

    /// <summary>
    /// Preallocated for 256 entries. The dictionary is static, so handlers built by one resolver
    /// are visible to all of them.
    /// </summary>
    private static readonly Dictionary<MethodKey, InvokeHandler> invokers = new Dictionary<MethodKey, InvokeHandler>(256);

    private static Type intPtrType = typeof(IntPtr);

    private static Type runtimeHelpersType = typeof(RuntimeHelpers);

    private static readonly Dictionary<MethodBase, object> methodCache = new Dictionary<MethodBase, object>();

    private static readonly Dictionary<int, object> tokenCache = new Dictionary<int, object>();

    private static Type assemblyType = typeof(Assembly);

    private static readonly Dictionary<MethodBase, int> methodIds = new Dictionary<MethodBase, int>(256);

    private readonly Module module;

    private readonly LoadContext context;

    private InstructionInfo instruction;

    private Type declaringType;

    private Type[] parameterTypes;

    private Type[] localTypes;

    private object[] argumentValues;

    private object source;

    private static Type voidType = typeof(void);

    private static Type objectArrayType = typeof(object[]);

    private static Type methodBaseType = typeof(MethodBase);

    /// <summary>
    /// Keyed by int, although each entry stores its opcode as a byte.
    /// </summary>
    private static Dictionary<int, OpcodeEntry> opcodes;

    private static object syncRoot = new object();

    private ValueHolderBase[] locals;

    private ValueHolderBase[] arguments;

    private ValueHolderBase current;

    private ValueHolderBase returnValue;

    /// <summary>
    /// Position and length are unsigned offsets within the code bytes.
    /// </summary>
    private uint position;

    private uint length;

    private uint exceptionOffset;

    private bool initialized;

    private bool finished;

    private StreamTextReader reader;

    private StreamTextReader bodyReader;

    private byte[] code;

    private System.IO.Stream stream;

    private LocalSlot[] localSlots;

    private long startOffset;

    /// <summary>
    /// Starts with room for 16 values and grows as more are pushed.
    /// </summary>
    private readonly Stack<ValueHolderBase> evaluationStack = new Stack<ValueHolderBase>(16);

    /// <summary>
    /// Starts with no value; HasValue tells whether an offset has been recorded.
    /// </summary>
    private System.Nullable<uint> pendingOffset = null;

    private readonly Stack<StackEntry> frames = new Stack<StackEntry>();

    /// <summary>
    /// Unlike frames, this stack is not created with the instance and stays null until something
    /// assigns it.
    /// </summary>
    private Stack<DisposableSlot> slots;

    /// <summary>
    /// Initialize runs after both readonly fields are assigned, so it can read the context and the
    /// module.
    /// </summary>
    public IlMethodResolver(LoadContext context, Module module)
    {
        this.context = context;
        this.module = module;
        Initialize();
    }
}
