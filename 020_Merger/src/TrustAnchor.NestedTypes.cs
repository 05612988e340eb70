using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Generic;

internal sealed partial class TrustAnchor {
    /// <summary>
    /// Applies bitwise complement (~), not arithmetic negation. Only kinds 17, 23 and 16 are
    /// accepted; any other kind throws InvalidOperationException.
    /// </summary>
    ValueBase NegateConstant(ValueBase value) {
        if (value.Kind == 17) {
            var i = ((ShortValue)value).Value;
            return new ShortValue { Value = ~i };
        }
        else if (value.Kind == 23) {
            var i = ((Int64Variant)value).Value;
            return new Int64Variant { Value = ~i };
        }
        else if (value.Kind == 16) {
            // The enum's underlying type sets the result width. Int64 and UInt64 enums become
            // Int64Variant, and every narrower enum is read as Int32 and returned as ShortValue.
            var type = Enum.GetUnderlyingType(((EnumValue)value).GetEnum().GetType());
            if (type == typeof(Int64) || type == typeof(UInt64)) {
                var i = Convert.ToInt64(((EnumValue)value).GetEnum());
                return new Int64Variant { Value = ~i };
            }
            else {
                var i = Convert.ToInt32(((EnumValue)value).GetEnum());
                return new ShortValue { Value = ~i };
            }
        }
        else {
            throw new InvalidOperationException();
        }
    }
    void EmitValue(ValueBase value) {
        PushResult(value);
    }
    /// <summary>
    /// Linear scan in which the first entry with a matching token wins. Returns null when none
    /// matches.
    /// </summary>
    RegistryEntry FindMemberByToken(Int32 token) {
        foreach (var @class in context2.EnumerateEntries()) {
            if (@class.GetToken() == token)
                return @class;
        }
        return null;
    }
    /// <summary>
    /// The argument is ignored. The only effect is the conversion to the object type.
    /// </summary>
    void PushNull(ValueBase value) {
        ConvertValueTo(TypeReferences.ObjectType);
    }
    /// <summary>
    /// Pops one value, narrows it to 16 bits and pushes it as a ShortValue. When isUnsigned is true
    /// the cast is checked and throws OverflowException if the value does not fit in Int16.
    /// Otherwise the high bits are dropped, so 70000 becomes 4464 (70000 - 65536).
    /// </summary>
    void EmitShortConstant(Boolean isUnsigned) {
        var value = PopStack();
        var type = value.Kind;
        short s;
        switch (type) {
            case 17:
                if (isUnsigned)
                    s = checked((short)((ShortValue)value).Value);
                else
                    s = (short)((ShortValue)value).Value;
                break;
            case 23:
                if (isUnsigned)
                    s = checked((short)((Int64Variant)value).Value);
                else
                    s = (short)((Int64Variant)value).Value;
                break;
            // Enum values go through Convert.ToUInt64, which throws OverflowException for a
            // negative enum value before either cast runs.
            case 16:
                if (isUnsigned)
                    s = checked((Int16)Convert.ToUInt64(((EnumValue)value).GetEnum()));
                else
                    s = (Int16)Convert.ToUInt64(((EnumValue)value).GetEnum());
                break;
            case 1:
                if (isUnsigned)
                    s = checked((Int16)((NumericValue)value).GetValue());
                else
                    s = (Int16)((NumericValue)value).GetValue();
                break;
            default:
                throw new InvalidOperationException();
        }
        PushResult(new ShortValue { Value = s });
    }
    /// <summary>
    /// The value must be a ByteValue, otherwise the cast throws InvalidCastException.
    /// </summary>
    void PushUnsigned(ValueBase value) {
        var i = ((ByteValue)value).Value;
        SetPendingCode(i);
    }
    /// <summary>
    /// Checks the cache and adds to it under one lock, so two threads cannot both Add the same
    /// token. Kind 0 entries are read from the module's string heap on every call and are never
    /// cached. Other kinds cache the OutputName of their data.
    /// </summary>
    String ResolveStringLiteral(Int32 token) {
        lock (ResolvedMembers) {
            if (ResolvedMembers.TryGetValue(token, out var value))
                return (String)value;
            var methodSpec = GetExceptionClause(token);
            if (methodSpec.GetKind() == 0)
                return module.ResolveString(methodSpec.GetToken());
            string s = ((OutputNameOptions)methodSpec.GetData()).OutputName;
            ResolvedMembers.Add(token, s);
            return s;
        }
    }
    void NoOp(ValueBase value) {
    }

    [Serializable]
    private sealed class ComparerCache {
        public static Comparison<ExceptionHandler> sortComparison;
        public static readonly ComparerCache instance = new ComparerCache();

        public ComparerCache() {
        }
    }

    private sealed class CallSiteInfo {
        public RegistryEntry member;
        public HandlerDelegate emitter;

        public CallSiteInfo(RegistryEntry member, HandlerDelegate emitter) {
            this.member = member;
            this.emitter = emitter;
        }
    }

    private struct Flags {
        public Boolean enabled;
    }

    /// <summary>
    /// Builds delegates directly over a method's raw function pointer. The delegate type and its
    /// looked-up method are cached per MethodBase.
    /// </summary>
    private static class DelegateFactory {
        static readonly Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>> delegateCache = new Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Object CreateDelegate(Object target, MethodBase method, out MethodInfo invoke) {
            var cachedDelegateTypeInfo = GetDelegateTypeInfo(method);
            // Delegate types expose an (object, IntPtr) constructor, so the target and function
            // pointer are passed straight to it.
            var @delegate = Activator.CreateInstance(cachedDelegateTypeInfo.Key, target, method.MethodHandle.GetFunctionPointer());
            invoke = cachedDelegateTypeInfo.Value;
            return @delegate;
        }

        static KeyValuePair<Type, MethodInfo> GetDelegateTypeInfo(MethodBase method) {
            lock (delegateCache) {
                if (delegateCache.TryGetValue(method, out var cachedDelegateTypeInfo))
                    return cachedDelegateTypeInfo;
                var returnType = (method as MethodInfo)?.ReturnType ?? voidType;
                var hasReturnType = returnType != voidType;
                var parameters = method.GetParameters();
                // Nine is the most inputs any delegate declared below accepts.
                if (parameters.Length > 9)
                    throw new Exception(String.Format(ResourceStrings.GetString(-1934658697), parameters.Length));
                var parameterTypes = new Type[parameters.Length + (hasReturnType ? 1 : 0)];
                for (var i = 0; i < parameters.Length; i++) {
                    var parameterType = parameters[i].ParameterType;
                    // By-ref and pointer types cannot be generic type arguments, so they cannot
                    // appear in the Func/Action shapes.
                    if (parameterType.IsByRef || parameterType.IsPointer)
                        throw new Exception(ResourceStrings.GetString(-1934658779));
                    parameterTypes[i] = parameterType;
                }
                // The return type goes last because the Func delegates take their out type as the
                // final type argument.
                if (hasReturnType)
                    parameterTypes[parameterTypes.Length - 1] = returnType;
                var delegateType = hasReturnType ? GetFuncType(parameterTypes) : GetActionType(parameterTypes);
                MethodInfo invoke = delegateType.GetMethod(ResourceStrings.GetString(-1934659436));
                cachedDelegateTypeInfo = new KeyValuePair<Type, MethodInfo>(delegateType, invoke);
                delegateCache.Add(method, cachedDelegateTypeInfo);
                return cachedDelegateTypeInfo;
            }
        }

        /// <summary>
        /// The length counts the return type, so only 1 to 10 are valid. Length 1 means no inputs.
        /// Any other length returns null.
        /// </summary>
        static Type GetFuncType(Type[] parameterTypes) {
            switch (parameterTypes.Length) {
                case 1: return typeof(Func0<>).MakeGenericType(parameterTypes);
                case 2: return typeof(Func1<,>).MakeGenericType(parameterTypes);
                case 3: return typeof(Func2<,,>).MakeGenericType(parameterTypes);
                case 4: return typeof(Func3<,,,>).MakeGenericType(parameterTypes);
                case 5: return typeof(Func4<,,,,>).MakeGenericType(parameterTypes);
                case 6: return typeof(Func5<,,,,,>).MakeGenericType(parameterTypes);
                case 7: return typeof(Func6<,,,,,,>).MakeGenericType(parameterTypes);
                case 8: return typeof(Func7<,,,,,,,>).MakeGenericType(parameterTypes);
                case 9: return typeof(Func8<,,,,,,,,>).MakeGenericType(parameterTypes);
                case 10: return typeof(Func9<,,,,,,,,,>).MakeGenericType(parameterTypes);
                default: return null;
            }
        }

        /// <summary>
        /// Action0 is not generic, so length 0 returns it without MakeGenericType. Any length above
        /// 9 returns null.
        /// </summary>
        static Type GetActionType(Type[] parameterTypes) {
            switch (parameterTypes.Length) {
                case 0: return typeof(Action0);
                case 1: return typeof(Action1<>).MakeGenericType(parameterTypes);
                case 2: return typeof(Action2<,>).MakeGenericType(parameterTypes);
                case 3: return typeof(Action3<,,>).MakeGenericType(parameterTypes);
                case 4: return typeof(Action4<,,,>).MakeGenericType(parameterTypes);
                case 5: return typeof(Action5<,,,,>).MakeGenericType(parameterTypes);
                case 6: return typeof(Action6<,,,,,>).MakeGenericType(parameterTypes);
                case 7: return typeof(Action7<,,,,,,>).MakeGenericType(parameterTypes);
                case 8: return typeof(Action8<,,,,,,,>).MakeGenericType(parameterTypes);
                case 9: return typeof(Action9<,,,,,,,,>).MakeGenericType(parameterTypes);
                default: return null;
            }
        }

        /// <summary>
        /// The digit in each name is the number of inputs. Declaration order has no meaning.
        /// </summary>
        internal delegate void Action0();

        internal delegate void Action1<in F0>(F0 p0);

        internal delegate void Action2<in F0, in F1>(F0 p0, F1 p1);

        internal delegate void Action4<in F0, in F1, in F2, in F3>(F0 p0, F1 p1, F2 p2, F3 p3);

        internal delegate void Action3<in F0, in F1, in F2>(F0 p0, F1 p1, F2 p2);

        internal delegate void Action5<in F0, in F1, in F2, in F3, in F4>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4);

        internal delegate void Action6<in F0, in F1, in F2, in F3, in F4, in F5>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5);

        internal delegate void Action7<in F0, in F1, in F2, in F3, in F4, in F5, in F6>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5, F6 p6);

        internal delegate void Action8<in F0, in F1, in F2, in F3, in F4, in F5, in F6, in F7>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5, F6 p6, F7 p7);

        internal delegate void Action9<in F0, in F1, in F2, in F3, in F4, in F5, in F6, in F7, in F8>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5, F6 p6, F7 p7, F8 p8);

        internal delegate F9 Func9<in F0, in F1, in F2, in F3, in F4, in F5, in F6, in F7, in F8, out F9>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5, F6 p6, F7 p7, F8 p8);

        internal delegate F0 Func0<out F0>();

        internal delegate F1 Func1<in F0, out F1>(F0 p0);

        internal delegate F2 Func2<in F0, in F1, out F2>(F0 p0, F1 p1);

        internal delegate F3 Func3<in F0, in F1, in F2, out F3>(F0 p0, F1 p1, F2 p2);

        internal delegate F4 Func4<in F0, in F1, in F2, in F3, out F4>(F0 p0, F1 p1, F2 p2, F3 p3);

        internal delegate F5 Func5<in F0, in F1, in F2, in F3, in F4, out F5>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4);

        internal delegate F7 Func7<in F0, in F1, in F2, in F3, in F4, in F5, in F6, out F7>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5, F6 p6);

        internal delegate F6 Func6<in F0, in F1, in F2, in F3, in F4, in F5, out F6>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5);

        internal delegate F8 Func8<in F0, in F1, in F2, in F3, in F4, in F5, in F6, in F7, out F8>(F0 p0, F1 p1, F2 p2, F3 p3, F4 p4, F5 p5, F6 p6, F7 p7);
    }

    private static partial class InterceptSettings {
        /// <summary>
        /// Any exception from detection is treated as no support. If the static constructor threw
        /// instead, every later access to the type would fail with TypeInitializationException.
        /// </summary>
        public static readonly Boolean supportsDynamicCode;

        static InterceptSettings() {
            try {
                supportsDynamicCode = DetectDynamicCode();
            }
            catch {
                supportsDynamicCode = false;
            }
        }
    }

    /// <summary>
    /// Creates a DynamicMethod that forwards all of its arguments to rawMethod. The cache key is
    /// the method alone, so the isVirtual used by the first call is what every later caller gets.
    /// </summary>
    private static class DynamicMethodFactory {
        static readonly Dictionary<MethodBase, MethodInfo> dynamicMethodCache = new Dictionary<MethodBase, MethodInfo>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MethodBase CreateDynamicMethod(TrustAnchor execution, PageHeader reader, MethodBase rawMethod, Boolean isVirtual) {
            lock (dynamicMethodCache) {
                if (dynamicMethodCache.TryGetValue(rawMethod, out var method))
                    return method;
                var returnType = (rawMethod as MethodInfo)?.ReturnType ?? voidType;
                var parameters = rawMethod.GetParameters();
                Type[] parameterTypes;
                // Static methods map parameters one to one. Instance methods take the receiver as
                // argument 0.
                if (rawMethod.IsStatic) {
                    parameterTypes = new Type[parameters.Length];
                    for (var i0 = 0; i0 < parameters.Length; i0++)
                        parameterTypes[i0] = parameters[i0].ParameterType;
                }
                else {
                    parameterTypes = new Type[parameters.Length + 1];
                    var declaringType = rawMethod.DeclaringType;
                    // A value-type receiver is passed as a managed pointer, so dispatch is forced
                    // to a plain call.
                    if (declaringType.IsValueType) {
                        declaringType = declaringType.MakeByRefType();
                        isVirtual = false;
                    }
                    parameterTypes[0] = declaringType;
                    for (var i1 = 0; i1 < parameters.Length; i1++)
                        parameterTypes[i1 + 1] = parameters[i1].ParameterType;
                }
                var name = String.Empty;
                // After a cache miss the out variable is null, so a new method is always built
                // here. The final true skips visibility checks, letting the body call non-public
                // members.
                if (method == null)
                    method = new DynamicMethod(name, returnType, parameterTypes, execution.ResolveTypeToken(reader.GetIndex(), true), true);
                var generator = ((DynamicMethod)method).GetILGenerator();
                for (var i = 0; i < parameterTypes.Length; i++)
                    generator.Emit(OpCodes.Ldarg, i);
                if (rawMethod is ConstructorInfo ctor)
                    generator.Emit(isVirtual ? OpCodes.Callvirt : OpCodes.Call, ctor);
                else
                    generator.Emit(isVirtual ? OpCodes.Callvirt : OpCodes.Call, (MethodInfo)rawMethod);
                generator.Emit(OpCodes.Ret);
                dynamicMethodCache.Add(rawMethod, method);
                return method;
            }
        }
    }

    /// <summary>
    /// A code plus an optional payload. The one-argument constructor leaves the payload null.
    /// </summary>
    private struct ControlTransfer {
        readonly UInt32 code;
        readonly Object payload;

        public ControlTransfer(UInt32 value) {
            code = value;
            payload = null;
        }

        public ControlTransfer(UInt32 value0, Object value1) {
            code = value0;
            payload = value1;
        }
    }

    /// <summary>
    /// Key for a method together with its dispatch mode. The same method with virtual and with
    /// non-virtual dispatch gives two distinct keys.
    /// </summary>
    private struct MethodKey : IEquatable<MethodKey> {
        readonly MethodBase method;
        readonly Boolean isVirtual;

        public MethodKey(MethodBase first, Boolean second) {
            method = first;
            isVirtual = second;
        }

        public MethodBase GetMethod2() {
            return method;
        }

        public Boolean IsVirtual() {
            return isVirtual;
        }

        public override Int32 GetHashCode() {
            return GetMethod2().GetHashCode() ^ IsVirtual().GetHashCode();
        }

        public override Boolean Equals(Object obj) {
            if (obj is MethodKey cacheKey)
                return Equals(cacheKey);
            return false;
        }

        public Boolean Equals(MethodKey cacheKey) {
            // The Object casts compare references and bypass any equality operator on MethodBase.
            return (Object)GetMethod2() == (Object)cacheKey.GetMethod2() && IsVirtual() == cacheKey.IsVirtual();
        }
    }

    private sealed class ConfigHolder {
        String name;
        Type type;
    }

    private delegate Object CachedInvoker(Object o, Object[] args);

    private delegate void HandlerDelegate(ValueBase value);

    /// <summary>
    /// Ties on value fall back to the key in descending order, so (2,a) sorts before (1,a) and the
    /// result does not depend on input order.
    /// </summary>
    private sealed class ComparisonComparer<T0> : IComparer<KeyValuePair<Int32, T0>> {
        readonly Comparison<T0> comparison;

        public ComparisonComparer(Comparison<T0> comparison) {
            this.comparison = comparison;
        }

        public Int32 Compare(KeyValuePair<Int32, T0> x, KeyValuePair<Int32, T0> y) {
            var result = comparison.Invoke(x.Value, y.Value);
            if (result == 0)
                return y.Key.CompareTo(x.Key);
            return result;
        }
    }
}
