/*
 * Caches invokable call-site targets keyed by a method and a virtual-call flag, and builds each
 * one once even when several threads ask for it at the same time. GetOrCreateDelegate first looks
 * in DelegateCache2 under its lock. On a miss it marks the method busy in cmd, looks again, builds
 * the target through CreateTarget, stores it, and in a finally removes the mark and wakes any
 * waiters. DelegateFactory turns a method's signature into one of the nested generic delegate
 * types and binds an instance to the method's function pointer. DynamicStubBuilder emits a
 * DynamicMethod that forwards every argument to the target. Each factory memoizes its results
 * under the lock of its own dictionary. The other nested types are small holders: handler slots,
 * two comparers, a disposable state that owns a reader and a stream, and a one-time feature flag.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed partial class DelegateCache
{
  /// <summary>
  /// Two locks cooperate here: DelegateCache2 holds finished targets, and cmd holds a busy mark per
  /// method. A target is built at most once for each concurrent burst, and builds for different
  /// methods can run in parallel because CreateTarget runs outside both locks.
  /// </summary>
  private static DelegateCache.CallSiteTarget GetOrCreateDelegate(DelegateCache.CallSiteKey key)
  {
    // This is the fast path, a short locked lookup. A hit never touches cmd, so repeat calls only
    // ever take this one lock.
    Dictionary<DelegateCache.CallSiteKey, DelegateCache.CallSiteTarget> dictionary = DelegateCache.DelegateCache2;
    bool lockTaken = false;
    DelegateCache.CallSiteTarget target;
    try
    {
      Monitor.Enter((object) dictionary, ref lockTaken);
      DelegateCache.DelegateCache2.TryGetValue(key, out target);
    }
    finally
    {
      if (lockTaken)
        Monitor.Exit((object) dictionary);
    }
    if (target != null)
      return target;
    // From here on the busy mark is keyed by the MethodBase, not by the full key. A virtual
    // request and a non-virtual request for the same method therefore wait on each other even
    // though they produce different cache entries.
    MethodBase method = key.GetMethod();
    Dictionary<MethodBase, object> dictionary1 = DelegateCache.cmd;
    lockTaken = false;
    try
    {
      Monitor.Enter((object) dictionary1, ref lockTaken);
      // Monitor.Wait releases the cmd lock while it sleeps and takes it back before the loop
      // checks again. Another thread can therefore finish its build and clear its mark in the
      // meantime. The loop, not a single wait, handles wake-ups meant for other methods, because
      // PulseAll wakes every waiter.
      while (DelegateCache.cmd.ContainsKey(method))
        Monitor.Wait((object) DelegateCache.cmd);
      // Only the presence of the key matters, so the value stored is null. Setting it claims the
      // method for this thread until the finally block removes it.
      DelegateCache.cmd[method] = (object) null;
    }
    finally
    {
      if (lockTaken)
        Monitor.Exit((object) dictionary1);
    }
    try
    {
      // The second lookup is needed because the thread that held the mark may have stored this
      // very key while we waited. Without it the target would be built twice.
      dictionary = DelegateCache.DelegateCache2;
      lockTaken = false;
      try
      {
        Monitor.Enter((object) dictionary, ref lockTaken);
        DelegateCache.DelegateCache2.TryGetValue(key, out target);
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit((object) dictionary);
      }
      if (target == null)
      {
        // CreateTarget runs without holding either lock, so an exception here skips the store and
        // goes straight to the finally below. A failed build leaves no entry in the cache, and a
        // later call tries again.
        target = DelegateCache.CreateTarget(method, key.GetIsVirtual());
        dictionary = DelegateCache.DelegateCache2;
        lockTaken = false;
        try
        {
          Monitor.Enter((object) dictionary, ref lockTaken);
          // The indexer assignment overwrites rather than throws, which keeps the store harmless
          // if an entry for the key already exists.
          DelegateCache.DelegateCache2[key] = target;
        }
        finally
        {
          if (lockTaken)
            Monitor.Exit((object) dictionary);
        }
      }
      return target;
    }
    finally
    {
      // The finally runs whether the build succeeded or threw. If the mark were not removed and
      // PulseAll not called, every thread waiting in the loop above would block forever.
      dictionary1 = DelegateCache.cmd;
      lockTaken = false;
      try
      {
        Monitor.Enter((object) dictionary1, ref lockTaken);
        DelegateCache.cmd.Remove(method);
        Monitor.PulseAll((object) DelegateCache.cmd);
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit((object) dictionary1);
      }
    }
  }

  /// <summary>
  /// This is the uniform shape every cached target takes: an object in p0 and an argument array in
  /// p1, returning an object.
  /// </summary>
  private delegate object CallSiteTarget(object p0, object[] p1);

  private partial struct CallSiteKey : IEquatable<DelegateCache.CallSiteKey>
  {
    /// <summary>
    /// The method and the flag together form the identity of a cache entry, so one method can have
    /// two entries, one for each flag value.
    /// </summary>
    private readonly MethodBase Method;
    private readonly bool IsVirtual;

    public CallSiteKey(MethodBase method, bool isVirtual)
    {
      this.Method = method;
      this.IsVirtual = isVirtual;
    }

    /// <summary>
    /// Boolean.GetHashCode gives 1 for true and 0 for false, so the flag only flips the lowest bit
    /// of the method's hash. The two keys for one method land in different buckets when the method
    /// hash is even, and swap bits when it is odd.
    /// </summary>
    public override int GetHashCode() => this.GetMethod().GetHashCode() ^ this.GetIsVirtual().GetHashCode();

    public override bool Equals(object obj)
    {
      if (!(obj is DelegateCache.CallSiteKey other))
        return false;
      return this.Equals(other);
    }

    /// <summary>
    /// Methods are compared with MethodBase's == operator, so keys are equal exactly when both the
    /// method and the flag match.
    /// </summary>
    public bool Equals(DelegateCache.CallSiteKey other) => this.GetMethod() == other.GetMethod() && this.GetIsVirtual() == other.GetIsVirtual();
  }

  /// <summary>
  /// DelegateFactory builds a strongly typed delegate over a raw method entry point. It picks the
  /// delegate type from a fixed family of nested Function and Action delegates by parameter count.
  /// </summary>
  private static class DelegateFactory
  {
    /// <summary>
    /// The signature cache maps each method to its delegate type and that type's invoke method.
    /// Reads and writes both happen under the lock in GetSignature.
    /// </summary>
    private static readonly Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>> SignatureCache = new Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static object CreateDelegate(object target, MethodBase method, out MethodInfo invokeMethod)
    {
      KeyValuePair<Type, MethodInfo> keyValuePair = DelegateFactory.GetSignature(method);
      // The constructor of a delegate type takes an object and a native function pointer. Passing
      // GetFunctionPointer binds the delegate directly to this method's code, and target is
      // supplied as the object argument.
      Delegate instance = (Delegate) Activator.CreateInstance(keyValuePair.Key, new object[2]
      {
        target,
        method.MethodHandle.GetFunctionPointer()
      });
      // The caller receives the invoke method separately and can call the returned delegate
      // through reflection without knowing its generic type.
      invokeMethod = keyValuePair.Value;
      return (object) instance;
    }

    private static KeyValuePair<Type, MethodInfo> GetSignature(MethodBase method)
    {
      lock (DelegateFactory.SignatureCache)
      {
        KeyValuePair<Type, MethodInfo> keyValuePair;
        if (DelegateFactory.SignatureCache.TryGetValue(method, out keyValuePair))
          return keyValuePair;
        // Constructors are not MethodInfo, so they fall back to VoidType and are treated as
        // returning nothing.
        Type index = (method as MethodInfo)?.ReturnType ?? DelegateCache.VoidType;
        bool flag = index != DelegateCache.VoidType;
        ParameterInfo[] indexA = method.GetParameters();
        // Nine parameters is the limit. With a return type that makes ten type arguments, which
        // matches the largest Function delegate. A tenth parameter throws with the count in the
        // message.
        if (indexA.Length > 9)
          throw new Exception(string.Format(StringTable2.GetString(1901581773), (object) indexA.Length));
        // For example, a method (int, string) returning bool gives an array of length 3, [int,
        // string, bool], which becomes Function2<int, string, bool>. The same method returning
        // void gives [int, string] and Action2<int, string>.
        Type[] resultBridgeDelegateParameterTypes = new Type[indexA.Length + (flag ? 1 : 0)];
        for (int resultBridgeDelegateParameterTypesLength = 0; resultBridgeDelegateParameterTypesLength < indexA.Length; ++resultBridgeDelegateParameterTypesLength)
        {
          Type type = indexA[resultBridgeDelegateParameterTypesLength].ParameterType;
          // By-ref and pointer types cannot be generic type arguments, so such methods are
          // rejected before MakeGenericType would fail on them.
          if (type.IsByRef || type.IsPointer)
            throw new Exception(StringTable2.GetString(1901581759));
          resultBridgeDelegateParameterTypes[resultBridgeDelegateParameterTypesLength] = type;
        }
        if (flag)
          resultBridgeDelegateParameterTypes[resultBridgeDelegateParameterTypes.Length - 1] = index;
        // The array length is always 0 to 10 here: 0 to 9 parameters plus one slot when there is a
        // return type. Both Make methods therefore hit a case and never return null on this path.
        Type key = flag ? DelegateFactory.MakeFuncType(resultBridgeDelegateParameterTypes) : DelegateFactory.MakeActionType(resultBridgeDelegateParameterTypes);
        // The invoke method is found by name on the built delegate type. It is stored with the
        // type, so later hits skip this reflection call too.
        MethodInfo invoke = key.GetMethod(StringTable2.GetString(1901581676));
        keyValuePair = new KeyValuePair<Type, MethodInfo>(key, invoke);
        // Add cannot see a duplicate key, because the lookup and the insert happen under the same
        // lock.
        DelegateFactory.SignatureCache.Add(method, keyValuePair);
        return keyValuePair;
      }
    }

    /// <summary>
    /// The argument count includes the return type, so length N selects the Function delegate that
    /// takes N-1 parameters. For example, length 1 gives Function0&lt;TResult&gt;.
    /// </summary>
    private static Type MakeFuncType(Type[] typeArguments)
    {
      switch (typeArguments.Length)
      {
        case 1:
          return typeof (DelegateFactory.Function0<>).MakeGenericType(typeArguments);
        case 2:
          return typeof (DelegateFactory.Function1<,>).MakeGenericType(typeArguments);
        case 3:
          return typeof (DelegateFactory.Function2<,,>).MakeGenericType(typeArguments);
        case 4:
          return typeof (DelegateFactory.Function3<,,,>).MakeGenericType(typeArguments);
        case 5:
          return typeof (DelegateFactory.Function4<,,,,>).MakeGenericType(typeArguments);
        case 6:
          return typeof (DelegateFactory.Function5<,,,,,>).MakeGenericType(typeArguments);
        case 7:
          return typeof (DelegateFactory.Function6<,,,,,,>).MakeGenericType(typeArguments);
        case 8:
          return typeof (DelegateFactory.Function7<,,,,,,,>).MakeGenericType(typeArguments);
        case 9:
          return typeof (DelegateFactory.Function8<,,,,,,,,>).MakeGenericType(typeArguments);
        case 10:
          return typeof (DelegateFactory.Function9<,,,,,,,,,>).MakeGenericType(typeArguments);
        default:
          return (Type) null;
      }
    }

    /// <summary>
    /// Here the length equals the parameter count. Zero parameters maps to the non-generic Action0,
    /// since MakeGenericType cannot take an empty list.
    /// </summary>
    private static Type MakeActionType(Type[] typeArguments)
    {
      switch (typeArguments.Length)
      {
        case 0:
          return typeof (DelegateFactory.Action0);
        case 1:
          return typeof (DelegateFactory.Action1<>).MakeGenericType(typeArguments);
        case 2:
          return typeof (DelegateFactory.Action2<,>).MakeGenericType(typeArguments);
        case 3:
          return typeof (DelegateFactory.Action3<,,>).MakeGenericType(typeArguments);
        case 4:
          return typeof (DelegateFactory.Action4<,,,>).MakeGenericType(typeArguments);
        case 5:
          return typeof (DelegateFactory.Action5<,,,,>).MakeGenericType(typeArguments);
        case 6:
          return typeof (DelegateFactory.Action6<,,,,,>).MakeGenericType(typeArguments);
        case 7:
          return typeof (DelegateFactory.Action7<,,,,,,>).MakeGenericType(typeArguments);
        case 8:
          return typeof (DelegateFactory.Action8<,,,,,,,>).MakeGenericType(typeArguments);
        case 9:
          return typeof (DelegateFactory.Action9<,,,,,,,,>).MakeGenericType(typeArguments);
        default:
          return (Type) null;
      }
    }

    /// <summary>
    /// The delegate family follows one pattern. Each FunctionN takes N contravariant inputs and has
    /// one covariant output type as its last type parameter, and each ActionN takes N inputs and
    /// returns void.
    /// </summary>
    internal delegate T9 Function9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8, out T9>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5,
      T6 p6,
      T7 p7,
      T8 p8);

    internal delegate void Action0();

    internal delegate void Action5<in T0, in T1, in T2, in T3, in T4>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

    internal delegate void Action6<in T0, in T1, in T2, in T3, in T4, in T5>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5);

    internal delegate void Action4<in T0, in T1, in T2, in T3>(T0 p0, T1 p1, T2 p2, T3 p3);

    internal delegate void Action3<in T0, in T1, in T2>(T0 p0, T1 p1, T2 p2);

    internal delegate T4 Function4<in T0, in T1, in T2, in T3, out T4>(T0 p0, T1 p1, T2 p2, T3 p3);

    internal delegate T3 Function3<in T0, in T1, in T2, out T3>(T0 p0, T1 p1, T2 p2);

    internal delegate void Action2<in T0, in T1>(T0 p0, T1 p1);

    internal delegate void Action8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5,
      T6 p6,
      T7 p7);

    internal delegate T7 Function7<in T0, in T1, in T2, in T3, in T4, in T5, in T6, out T7>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5,
      T6 p6);

    internal delegate T5 Function5<in T0, in T1, in T2, in T3, in T4, out T5>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4);

    internal delegate void Action9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5,
      T6 p6,
      T7 p7,
      T8 p8);

    internal delegate T6 Function6<in T0, in T1, in T2, in T3, in T4, in T5, out T6>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5);

    internal delegate void Action1<in T0>(T0 p0);

    internal delegate T0 Function0<out T0>();

    internal delegate void Action7<in T0, in T1, in T2, in T3, in T4, in T5, in T6>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5,
      T6 p6);

    internal delegate T1 Function1<in T0, out T1>(T0 p0);

    internal delegate T8 Function8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, out T8>(
      T0 p0,
      T1 p1,
      T2 p2,
      T3 p3,
      T4 p4,
      T5 p5,
      T6 p6,
      T7 p7);

    internal delegate T2 Function2<in T0, in T1, out T2>(T0 p0, T1 p1);
  }

  /// <summary>
  /// DynamicStubBuilder emits one forwarding method per target and caches it. The stub takes the
  /// target's receiver, if any, followed by its parameters, and passes them all straight to the
  /// target.
  /// </summary>
  private static class DynamicStubBuilder
  {
    private static readonly Dictionary<MethodBase, MethodInfo> DynamicMethodCache = new Dictionary<MethodBase, MethodInfo>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static MethodBase CreateForwarder(DelegateCache owner, RowRecord row, MethodBase target, bool isVirtual)
    {
      // The lookup, the IL emission and the insert all happen under one lock, so two threads
      // cannot emit a stub for the same target.
      lock (DelegateCache.DynamicStubBuilder.DynamicMethodCache)
      {
        MethodInfo methodInfo;
        if (DelegateCache.DynamicStubBuilder.DynamicMethodCache.TryGetValue(target, out methodInfo))
          return (MethodBase) methodInfo;
        MethodInfo methodInfo1 = target as MethodInfo;
        // Constructors are not MethodInfo, so they get a void return type, the same as in
        // GetSignature.
        Type resultBridgeReturnType = methodInfo1 != null ? methodInfo1.ReturnType : DelegateCache.VoidType;
        ParameterInfo[] parameters = target.GetParameters();
        Type[] resultBridgeParameterTypes;
        // A static target needs no receiver, so the stub's parameter list is exactly the target's.
        if (target.IsStatic)
        {
          resultBridgeParameterTypes = new Type[parameters.Length];
          for (int resultBridgeParamIndex = 0; resultBridgeParamIndex < parameters.Length; ++resultBridgeParamIndex)
            resultBridgeParameterTypes[resultBridgeParamIndex] = parameters[resultBridgeParamIndex].ParameterType;
        }
        else
        {
          // An instance target gets one extra leading slot for the receiver, so every parameter
          // index shifts by one.
          resultBridgeParameterTypes = new Type[parameters.Length + 1];
          Type declaringType = target.DeclaringType;
          // A value-type receiver is passed as a reference to the declaring type, so the call acts
          // on the caller's struct rather than on a copy. For example, an instance method S.M(int)
          // gets the stub parameters [ref S, int]. The virtual flag is cleared because the stub
          // then uses call rather than callvirt.
          if (declaringType.IsValueType)
          {
            declaringType = declaringType.MakeByRefType();
            isVirtual = false;
          }
          resultBridgeParameterTypes[0] = declaringType;
          for (int resultBridgeParamIndex = 0; resultBridgeParamIndex < parameters.Length; ++resultBridgeParamIndex)
            resultBridgeParameterTypes[resultBridgeParamIndex + 1] = parameters[resultBridgeParamIndex].ParameterType;
        }
        if (methodInfo == (MethodInfo) null)
          methodInfo = new DynamicMethod(string.Empty, resultBridgeReturnType, resultBridgeParameterTypes, owner.ResolveOwnerType(row.GetCount(), true), true);
        ILGenerator ilGenerator = ((DynamicMethod) methodInfo).GetILGenerator();
        // Each stub parameter, the receiver included, is loaded in order, so the stack matches the
        // target's call signature one for one.
        for (int index = 0; index < resultBridgeParameterTypes.Length; ++index)
          ilGenerator.Emit(OpCodes.Ldarg, (short) index);
        // No newobj is emitted. A constructor target therefore runs on the receiver passed as the
        // first argument and does not allocate a new object.
        if (target is ConstructorInfo constructorInfo)
          ilGenerator.Emit(isVirtual ? OpCodes.Callvirt : OpCodes.Call, constructorInfo);
        else
          ilGenerator.Emit(isVirtual ? OpCodes.Callvirt : OpCodes.Call, (MethodInfo) target);
        // Ret returns the target's result, or returns nothing when the return type is VoidType.
        ilGenerator.Emit(OpCodes.Ret);
        DelegateCache.DynamicStubBuilder.DynamicMethodCache.Add(target, methodInfo);
        return (MethodBase) methodInfo;
      }
    }
  }

  /// <summary>
  /// HandlerCache is a flat set of 205 static fields, one handler per slot. Each starts as null
  /// until something assigns it.
  /// </summary>
  private static class HandlerCache
  {
    public static DelegateCache.ActionHandler HandlerSlot001;
    public static DelegateCache.ActionHandler HandlerSlot002;
    public static DelegateCache.ActionHandler HandlerSlot003;
    public static DelegateCache.ActionHandler HandlerSlot004;
    public static DelegateCache.ActionHandler HandlerSlot005;
    public static DelegateCache.ActionHandler HandlerSlot006;
    public static DelegateCache.ActionHandler HandlerSlot007;
    public static DelegateCache.ActionHandler HandlerSlot008;
    public static DelegateCache.ActionHandler HandlerSlot009;
    public static DelegateCache.ActionHandler HandlerSlot010;
    public static DelegateCache.ActionHandler HandlerSlot011;
    public static DelegateCache.ActionHandler HandlerSlot012;
    public static DelegateCache.ActionHandler HandlerSlot013;
    public static DelegateCache.ActionHandler HandlerSlot014;
    public static DelegateCache.ActionHandler HandlerSlot015;
    public static DelegateCache.ActionHandler HandlerSlot016;
    public static DelegateCache.ActionHandler HandlerSlot017;
    public static DelegateCache.ActionHandler HandlerSlot018;
    public static DelegateCache.ActionHandler HandlerSlot019;
    public static DelegateCache.ActionHandler HandlerSlot020;
    public static DelegateCache.ActionHandler HandlerSlot021;
    public static DelegateCache.ActionHandler HandlerSlot022;
    public static DelegateCache.ActionHandler HandlerSlot023;
    public static DelegateCache.ActionHandler HandlerSlot024;
    public static DelegateCache.ActionHandler HandlerSlot025;
    public static DelegateCache.ActionHandler HandlerSlot026;
    public static DelegateCache.ActionHandler HandlerSlot027;
    public static DelegateCache.ActionHandler HandlerSlot028;
    public static DelegateCache.ActionHandler HandlerSlot029;
    public static DelegateCache.ActionHandler HandlerSlot030;
    public static DelegateCache.ActionHandler HandlerSlot031;
    public static DelegateCache.ActionHandler HandlerSlot032;
    public static DelegateCache.ActionHandler HandlerSlot033;
    public static DelegateCache.ActionHandler HandlerSlot034;
    public static DelegateCache.ActionHandler HandlerSlot035;
    public static DelegateCache.ActionHandler HandlerSlot036;
    public static DelegateCache.ActionHandler HandlerSlot037;
    public static DelegateCache.ActionHandler HandlerSlot038;
    public static DelegateCache.ActionHandler HandlerSlot039;
    public static DelegateCache.ActionHandler HandlerSlot040;
    public static DelegateCache.ActionHandler HandlerSlot041;
    public static DelegateCache.ActionHandler HandlerSlot042;
    public static DelegateCache.ActionHandler HandlerSlot043;
    public static DelegateCache.ActionHandler HandlerSlot044;
    public static DelegateCache.ActionHandler HandlerSlot045;
    public static DelegateCache.ActionHandler HandlerSlot046;
    public static DelegateCache.ActionHandler HandlerSlot047;
    public static DelegateCache.ActionHandler HandlerSlot048;
    public static DelegateCache.ActionHandler HandlerSlot049;
    public static DelegateCache.ActionHandler HandlerSlot050;
    public static DelegateCache.ActionHandler HandlerSlot051;
    public static DelegateCache.ActionHandler HandlerSlot052;
    public static DelegateCache.ActionHandler HandlerSlot053;
    public static DelegateCache.ActionHandler HandlerSlot054;
    public static DelegateCache.ActionHandler HandlerSlot055;
    public static DelegateCache.ActionHandler HandlerSlot056;
    public static DelegateCache.ActionHandler HandlerSlot057;
    public static DelegateCache.ActionHandler HandlerSlot058;
    public static DelegateCache.ActionHandler HandlerSlot059;
    public static DelegateCache.ActionHandler HandlerSlot060;
    public static DelegateCache.ActionHandler HandlerSlot061;
    public static DelegateCache.ActionHandler HandlerSlot062;
    public static DelegateCache.ActionHandler HandlerSlot063;
    public static DelegateCache.ActionHandler HandlerSlot064;
    public static DelegateCache.ActionHandler HandlerSlot065;
    public static DelegateCache.ActionHandler HandlerSlot066;
    public static DelegateCache.ActionHandler HandlerSlot067;
    public static DelegateCache.ActionHandler HandlerSlot068;
    public static DelegateCache.ActionHandler HandlerSlot069;
    public static DelegateCache.ActionHandler HandlerSlot070;
    public static DelegateCache.ActionHandler HandlerSlot071;
    public static DelegateCache.ActionHandler HandlerSlot072;
    public static DelegateCache.ActionHandler HandlerSlot073;
    public static DelegateCache.ActionHandler HandlerSlot074;
    public static DelegateCache.ActionHandler HandlerSlot075;
    public static DelegateCache.ActionHandler HandlerSlot076;
    public static DelegateCache.ActionHandler HandlerSlot077;
    public static DelegateCache.ActionHandler HandlerSlot078;
    public static DelegateCache.ActionHandler HandlerSlot079;
    public static DelegateCache.ActionHandler HandlerSlot080;
    public static DelegateCache.ActionHandler HandlerSlot081;
    public static DelegateCache.ActionHandler HandlerSlot082;
    public static DelegateCache.ActionHandler HandlerSlot083;
    public static DelegateCache.ActionHandler HandlerSlot084;
    public static DelegateCache.ActionHandler HandlerSlot085;
    public static DelegateCache.ActionHandler HandlerSlot086;
    public static DelegateCache.ActionHandler HandlerSlot087;
    public static DelegateCache.ActionHandler HandlerSlot088;
    public static DelegateCache.ActionHandler HandlerSlot089;
    public static DelegateCache.ActionHandler HandlerSlot090;
    public static DelegateCache.ActionHandler HandlerSlot091;
    public static DelegateCache.ActionHandler HandlerSlot092;
    public static DelegateCache.ActionHandler HandlerSlot093;
    public static DelegateCache.ActionHandler HandlerSlot094;
    public static DelegateCache.ActionHandler HandlerSlot095;
    public static DelegateCache.ActionHandler HandlerSlot096;
    public static DelegateCache.ActionHandler HandlerSlot097;
    public static DelegateCache.ActionHandler HandlerSlot098;
    public static DelegateCache.ActionHandler HandlerSlot099;
    public static DelegateCache.ActionHandler HandlerSlot100;
    public static DelegateCache.ActionHandler HandlerSlot101;
    public static DelegateCache.ActionHandler HandlerSlot102;
    public static DelegateCache.ActionHandler HandlerSlot103;
    public static DelegateCache.ActionHandler HandlerSlot104;
    public static DelegateCache.ActionHandler HandlerSlot105;
    public static DelegateCache.ActionHandler HandlerSlot106;
    public static DelegateCache.ActionHandler HandlerSlot107;
    public static DelegateCache.ActionHandler HandlerSlot108;
    public static DelegateCache.ActionHandler HandlerSlot109;
    public static DelegateCache.ActionHandler HandlerSlot110;
    public static DelegateCache.ActionHandler HandlerSlot111;
    public static DelegateCache.ActionHandler HandlerSlot112;
    public static DelegateCache.ActionHandler HandlerSlot113;
    public static DelegateCache.ActionHandler HandlerSlot114;
    public static DelegateCache.ActionHandler HandlerSlot115;
    public static DelegateCache.ActionHandler HandlerSlot116;
    public static DelegateCache.ActionHandler HandlerSlot117;
    public static DelegateCache.ActionHandler HandlerSlot118;
    public static DelegateCache.ActionHandler HandlerSlot119;
    public static DelegateCache.ActionHandler HandlerSlot120;
    public static DelegateCache.ActionHandler HandlerSlot121;
    public static DelegateCache.ActionHandler HandlerSlot122;
    public static DelegateCache.ActionHandler HandlerSlot123;
    public static DelegateCache.ActionHandler HandlerSlot124;
    public static DelegateCache.ActionHandler HandlerSlot125;
    public static DelegateCache.ActionHandler HandlerSlot126;
    public static DelegateCache.ActionHandler HandlerSlot127;
    public static DelegateCache.ActionHandler HandlerSlot128;
    public static DelegateCache.ActionHandler HandlerSlot129;
    public static DelegateCache.ActionHandler HandlerSlot130;
    public static DelegateCache.ActionHandler HandlerSlot131;
    public static DelegateCache.ActionHandler HandlerSlot132;
    public static DelegateCache.ActionHandler HandlerSlot133;
    public static DelegateCache.ActionHandler HandlerSlot134;
    public static DelegateCache.ActionHandler HandlerSlot135;
    public static DelegateCache.ActionHandler HandlerSlot136;
    public static DelegateCache.ActionHandler HandlerSlot137;
    public static DelegateCache.ActionHandler HandlerSlot138;
    public static DelegateCache.ActionHandler HandlerSlot139;
    public static DelegateCache.ActionHandler HandlerSlot140;
    public static DelegateCache.ActionHandler HandlerSlot141;
    public static DelegateCache.ActionHandler HandlerSlot142;
    public static DelegateCache.ActionHandler HandlerSlot143;
    public static DelegateCache.ActionHandler HandlerSlot144;
    public static DelegateCache.ActionHandler HandlerSlot145;
    public static DelegateCache.ActionHandler HandlerSlot146;
    public static DelegateCache.ActionHandler HandlerSlot147;
    public static DelegateCache.ActionHandler HandlerSlot148;
    public static DelegateCache.ActionHandler HandlerSlot149;
    public static DelegateCache.ActionHandler HandlerSlot150;
    public static DelegateCache.ActionHandler HandlerSlot151;
    public static DelegateCache.ActionHandler HandlerSlot152;
    public static DelegateCache.ActionHandler HandlerSlot153;
    public static DelegateCache.ActionHandler HandlerSlot154;
    public static DelegateCache.ActionHandler HandlerSlot155;
    public static DelegateCache.ActionHandler HandlerSlot156;
    public static DelegateCache.ActionHandler HandlerSlot157;
    public static DelegateCache.ActionHandler HandlerSlot158;
    public static DelegateCache.ActionHandler HandlerSlot159;
    public static DelegateCache.ActionHandler HandlerSlot160;
    public static DelegateCache.ActionHandler HandlerSlot161;
    public static DelegateCache.ActionHandler HandlerSlot162;
    public static DelegateCache.ActionHandler HandlerSlot163;
    public static DelegateCache.ActionHandler HandlerSlot164;
    public static DelegateCache.ActionHandler HandlerSlot165;
    public static DelegateCache.ActionHandler HandlerSlot166;
    public static DelegateCache.ActionHandler HandlerSlot167;
    public static DelegateCache.ActionHandler HandlerSlot168;
    public static DelegateCache.ActionHandler HandlerSlot169;
    public static DelegateCache.ActionHandler HandlerSlot170;
    public static DelegateCache.ActionHandler HandlerSlot171;
    public static DelegateCache.ActionHandler HandlerSlot172;
    public static DelegateCache.ActionHandler HandlerSlot173;
    public static DelegateCache.ActionHandler HandlerSlot174;
    public static DelegateCache.ActionHandler HandlerSlot175;
    public static DelegateCache.ActionHandler HandlerSlot176;
    public static DelegateCache.ActionHandler HandlerSlot177;
    public static DelegateCache.ActionHandler HandlerSlot178;
    public static DelegateCache.ActionHandler HandlerSlot179;
    public static DelegateCache.ActionHandler HandlerSlot180;
    public static DelegateCache.ActionHandler HandlerSlot181;
    public static DelegateCache.ActionHandler HandlerSlot182;
    public static DelegateCache.ActionHandler HandlerSlot183;
    public static DelegateCache.ActionHandler HandlerSlot184;
    public static DelegateCache.ActionHandler HandlerSlot185;
    public static DelegateCache.ActionHandler HandlerSlot186;
    public static DelegateCache.ActionHandler HandlerSlot187;
    public static DelegateCache.ActionHandler HandlerSlot188;
    public static DelegateCache.ActionHandler HandlerSlot189;
    public static DelegateCache.ActionHandler HandlerSlot190;
    public static DelegateCache.ActionHandler HandlerSlot191;
    public static DelegateCache.ActionHandler HandlerSlot192;
    public static DelegateCache.ActionHandler HandlerSlot193;
    public static DelegateCache.ActionHandler HandlerSlot194;
    public static DelegateCache.ActionHandler HandlerSlot195;
    public static DelegateCache.ActionHandler HandlerSlot196;
    public static DelegateCache.ActionHandler HandlerSlot197;
    public static DelegateCache.ActionHandler HandlerSlot198;
    public static DelegateCache.ActionHandler HandlerSlot199;
    public static DelegateCache.ActionHandler HandlerSlot200;
    public static DelegateCache.ActionHandler HandlerSlot201;
    public static DelegateCache.ActionHandler HandlerSlot202;
    public static DelegateCache.ActionHandler HandlerSlot203;
    public static DelegateCache.ActionHandler HandlerSlot204;
    public static DelegateCache.ActionHandler HandlerSlot205;
  }

  /// <summary>
  /// A handler receives the owning DelegateCache and a ValueBase. It returns nothing, so any effect
  /// must come from changing one of them.
  /// </summary>
  private delegate void ActionHandler(DelegateCache p0, ValueBase p1);

  /// <summary>
  /// A handler entry pairs a one-byte code with the handler that deals with it.
  /// </summary>
  private struct HandlerEntry
  {
    public readonly byte Kind;
    public readonly DelegateCache.ActionHandler Handler;

    public HandlerEntry(ValueCodePair code, DelegateCache.ActionHandler handler)
    {
      // Only the byte from GetCode is kept. The ValueCodePair itself is not stored.
      this.Kind = code.GetCode();
      this.Handler = handler;
    }
  }

  /// <summary>
  /// This comparer orders key-value pairs by their values first. Ties are broken by key in
  /// descending order, so the order is fully determined even when the values are equal.
  /// </summary>
  private sealed class KeyValueComparer<T> : IComparer<KeyValuePair<int, T>>
  {
    private readonly Comparison<T> Comparison;

    public KeyValueComparer(Comparison<T> comparison) => this.Comparison = comparison;

    public int Compare(KeyValuePair<int, T> first, KeyValuePair<int, T> second)
    {
      int num = this.Comparison(first.Value, second.Value);
      // Worked example: two equal values with keys 3 and 5 give 5.CompareTo(3) = 1 for (3, 5), so
      // the pair with key 5 sorts first.
      return num != 0 ? num : second.Key.CompareTo(first.Key);
    }
  }

  /// <summary>
  /// This comparer orders Metrics by height ascending, then by horizontal offset descending.
  /// </summary>
  [Serializable]
  private sealed class ItemComparer
  {
    public static readonly DelegateCache.ItemComparer Instance = new DelegateCache.ItemComparer();
    /// <summary>
    /// DefaultComparison is a static delegate field that this type does not set.
    /// </summary>
    public static Comparison<Metrics> DefaultComparison;

    internal int CompareItems(Metrics first, Metrics second)
    {
      // Worked example: heights 10 and 10 with offsets 2 and 7 give 7.CompareTo(2) = 1, so the
      // item with offset 7 comes first. Different heights compare only by height.
      return first.GetHeight() == second.GetHeight() ? second.GetOffsetX().CompareTo(first.GetOffsetX()) : first.GetHeight().CompareTo(second.GetHeight());
    }
  }

  private sealed class NamedType
  {
    private string Name;
    private Type ValueType;
  }

  /// <summary>
  /// This state owns a binary reader and a stream while a chunk is being read, and Position records
  /// a long offset.
  /// </summary>
  private sealed class ExecutionState : IDisposable
  {
    public ChunkHeader Primary;
    public StreamBinaryReader Disposable;
    public CustomStream Secondary;
    public long Position;

    /// <summary>
    /// Secondary is nulled after it is disposed, so a second Dispose call skips it. Disposable is
    /// not cleared, so a second call reaches it again.
    /// </summary>
    public void Dispose()
    {
      IDisposable disposable1 = this.Disposable;
      if (disposable1 != null)
      {
        disposable1.Dispose();
      }
      if (this.Secondary != null)
      {
        this.Secondary.Dispose();
        this.Secondary = (CustomStream) null;
      }
    }
  }

  private struct SavedState
  {
    private readonly uint Tag;
    private readonly object Payload;

    /// <summary>
    /// This constructor chains to the two-argument form with a null payload, so only the tag is
    /// meaningful.
    /// </summary>
    public SavedState(uint tag) => this = new DelegateCache.SavedState(tag, (object) null);

    public SavedState(uint tag, object payload)
    {
      this.Tag = tag;
      this.Payload = payload;
    }
  }

  private static partial class FeatureProbe
  {
    public static readonly bool IsSupported;

    /// <summary>
    /// The static constructor runs once, before IsSupported is first read. Any exception thrown by
    /// Probe is caught and leaves the flag false, so reading it never throws.
    /// </summary>
    static FeatureProbe()
    {
      try
      {
        DelegateCache.FeatureProbe.IsSupported = DelegateCache.FeatureProbe.Probe();
      }
      catch
      {
        DelegateCache.FeatureProbe.IsSupported = false;
      }
    }
  }

  private struct FlagState
  {
    public bool IsSet;
  }

  private sealed class DelegateHost
  {
  }
}
