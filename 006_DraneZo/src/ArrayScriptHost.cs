/*
 * Hosts a script-visible constructor object whose native functions create and combine promise-like
 * objects made by a caller-supplied constructor. CreateHandle runs that constructor with a native
 * executor that captures its resolve and reject functions into a FunctionHandle, and the other
 * functions build on such handles. The four iterable functions share PrepareIteration. Each then
 * walks the iterator, passes every element through the constructor's own resolve method and
 * attaches callbacks through the element's then property. Per-call state lives in small helper
 * objects that share one Results list, an Exhausted flag and a Notify delegate, so the last
 * callback or the end of the loop triggers the final settlement.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ArrayScriptHost : ComponentBase
{
    /// <summary>
    /// callContext is kept as sourceModel. ReturnBinding holds the number 1 as a configurable
    /// value, and ResultBinding exposes the new context with its configurable, writable and
    /// enumerable flags set.
    /// </summary>
    internal ArrayScriptHost(BindingContext context, Scope scope, CallContext callContext, FunctionTable functions)
        : base(context, scope, ModuleKey)
    {
        this.sourceModel = callContext;
        // SetContext has to run before ResultBinding is created below, because that binding
        // captures GetContext(); in the other order it would hold the earlier ActiveContext.
        SetContext(new ScriptContext(context, scope, this, functions));
        this.ReturnBinding = new Binding((ScriptValue)1, ValueFlags.Configurable);
        this.ResultBinding = new Binding((ScriptValue)GetContext(), ValueFlags.ConfigurableSet | ValueFlags.WritableSet | ValueFlags.EnumerableSet);
    }

    /// <summary>
    /// Runs before any instance is built, so ModuleKey is already set when the instance constructor
    /// passes it to the base constructor.
    /// </summary>
    static ArrayScriptHost() => ModuleKey = new Descriptor(StringTable.Lookup(-1426222124));

    /// <summary>
    /// GetContext and SetContext read and write the shared ActiveContext field, which the
    /// constructor and GetContextObject rely on.
    /// </summary>
    internal ScriptContext GetContext() => ActiveContext;

    internal void SetContext(ScriptContext context) => ActiveContext = context;

    /// <summary>
    /// Installs seven native functions as properties with the Configurable and Writable flags, each
    /// under the same string it is named with. CreateResolvers declares length 0 and the rest
    /// declare length 1. A species accessor is then added as a symbol property.
    /// </summary>
    protected override void RegisterFunctions()
    {
        DescriptorSet properties = new DescriptorSet(6, false);
        properties[(PropertyKey)StringTable.Lookup(-1427334565)] = new Binding(new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1427334565), new Func<ScriptValue, ScriptValue[], ScriptValue>(WaitForAll), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        properties[(PropertyKey)StringTable.Lookup(-1426195234)] = new Binding(new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1426195234), new Func<ScriptValue, ScriptValue[], ScriptValue>(WaitForAllSettled), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        properties[(PropertyKey)StringTable.Lookup(-1427121994)] = new Binding(new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1427121994), new Func<ScriptValue, ScriptValue[], ScriptValue>(WaitForAny), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        properties[(PropertyKey)StringTable.Lookup(-1426195249)] = new Binding(new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1426195249), new Func<ScriptValue, ScriptValue[], ScriptValue>(WaitForFirst), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        properties[(PropertyKey)StringTable.Lookup(-1426195214)] = new Binding(new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1426195214), new Func<ScriptValue, ScriptValue[], ScriptValue>(CreateRejected), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        properties[(PropertyKey)StringTable.Lookup(-1426195225)] = new Binding(new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1426195225), new Func<ScriptValue, ScriptValue[], ScriptValue>(ApplyFirstArgument), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        properties[(PropertyKey)StringTable.Lookup(-1426195179)] = new Binding(new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1426195179), new Func<ScriptValue, ScriptValue[], ScriptValue>(CreateResolvers), 0, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        this.SetProperties(properties);
        DescriptorBuilder symbols = new DescriptorBuilder(1);
        // The identity delegate is created on first use and cached in a static field, so later
        // host instances reuse it for their species getter.
        Func<ScriptValue, ScriptValue[], ScriptValue> identity = ArrayScriptHost.DefaultScriptFunctions.IdentityDelegate;
        if (identity == null)
            ArrayScriptHost.DefaultScriptFunctions.IdentityDelegate = identity = new Func<ScriptValue, ScriptValue[], ScriptValue>(ArrayScriptHost.DefaultScriptFunctions.Instance.Identity);
        // The getter returns its receiver unchanged, and undefined is passed as the second value.
        symbols[Keys.Species] = new ComputedBinding((ScriptValue)new NativeFunction(this.CurrentContext, StringTable.Lookup(-1426218811), identity, 0, ValueFlags.Configurable), ScriptValue.Undefined, ValueFlags.Configurable);
        this.SetSymbolProperties(symbols);
    }

    /// <summary>
    /// Reads the active context of the array host that target exposes.
    /// </summary>
    private static ScriptObject GetContextObject(CallTarget2 target) => target.GetArrayHost().GetContext();

    /// <summary>
    /// Requires the receiver to be a script function object, throwing a TypeError otherwise. It
    /// then converts the first argument into an instance of that receiver through ResolveWith.
    /// </summary>
    internal ScriptValue ApplyFirstArgument(ScriptValue thisObject, ScriptValue[] arguments)
    {
        if (!ValueChecker.IsObject(thisObject))
            ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426195073));
        if (!((object)thisObject is ScriptFunctionValue))
            ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426195071));
        ScriptValue value = ArgumentHelper.At(arguments, 0);
        return ResolveWith(thisObject, value);
    }

    /// <summary>
    /// Makes a new handle from the receiver and returns a plain object with the realm's Object
    /// prototype, carrying the handle's promise, resolve and reject values as three properties.
    /// Only CreateHandle checks the receiver, and it throws if the receiver is not a function or
    /// its executor was not given two callables.
    /// </summary>
    private EvaluationScope CreateResolvers(ScriptValue thisObject, ScriptValue[] arguments)
    {
        FunctionHandle handle = CreateHandle(this.CurrentContext, thisObject);
        EvaluationScope result = ScriptObject.CreateScope(this.CurrentContext, this.CurrentContext.GetRealm().GetIntrinsics().GetObjectConstructor().GetPrototypeObject());
        result.SetValue((ScriptValue)StringTable.Lookup(-1426194982), handle.GetPromise());
        result.SetValue((ScriptValue)StringTable.Lookup(-1426195225), handle.GetResolveValue());
        result.SetValue((ScriptValue)StringTable.Lookup(-1426195214), handle.GetRejectValue());
        return result;
    }

    /// <summary>
    /// Returns value unchanged when it is already a promise whose constructor property is the same
    /// value as constructor, so no wrapper is added. Otherwise it creates a fresh handle, resolves
    /// it with value and returns that handle's promise.
    /// </summary>
    private ScriptValue ResolveWith(ScriptValue constructor, ScriptValue value)
    {
        if (ValueChecker.IsPromise(value) && ScriptValue.SameValue(value.Get((ScriptValue)ResultKeys.Constructor), constructor))
            return value;
        FunctionHandle handle = CreateHandle(this.CurrentContext, constructor);
        handle.GetResolve().Call(ScriptValue.Undefined, new ScriptValue[1] { value });
        return handle.GetPromise();
    }

    /// <summary>
    /// Uses the same receiver checks as ApplyFirstArgument, then creates a handle and rejects it at
    /// once with the first argument, returning the already rejected promise.
    /// </summary>
    private ScriptValue CreateRejected(ScriptValue thisObject, ScriptValue[] arguments)
    {
        if (!ValueChecker.IsObject(thisObject))
            ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426195000));
        if (!((object)thisObject is ScriptFunctionValue))
            ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426194926));
        ScriptValue reason = ArgumentHelper.At(arguments, 0);
        FunctionHandle handle = CreateHandle(this.CurrentContext, thisObject);
        handle.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { reason });
        return handle.GetPromise();
    }

    /// <summary>
    /// A non-object constructor, or a failure inside CreateHandle, throws directly because no
    /// handle exists yet. After that, a failure to read the resolve method, a missing argument or a
    /// failing GetIterator becomes a rejection of the handle, and false is returned so the caller
    /// only returns the promise. On true, handle, resolveMethod and iterator are all set, and
    /// operation is inserted into the error messages.
    /// </summary>
    private bool PrepareIteration(ScriptValue constructor, ScriptValue[] arguments, string operation, out FunctionHandle handle, out ScriptCallable resolveMethod, out ScriptIterator iterator)
    {
        if (!ValueChecker.IsObject(constructor))
            ErrorReporter.ThrowTypeError(this.Realm, string.Format(StringTable.Lookup(-1426194902), (object)operation));
        handle = CreateHandle(this.CurrentContext, constructor);
        ScriptCallable reject = handle.GetReject();
        try
        {
            resolveMethod = GetResolveMethod(constructor);
        }
        catch (ScriptException error)
        {
            reject.Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
            resolveMethod = null;
            iterator = null;
            return false;
        }
        try
        {
            // A call with no arguments at all is a TypeError. It is reported through the
            // rejection, like the iterator errors below.
            if (arguments.Length == 0)
                ErrorReporter.ThrowTypeError(this.Realm, string.Format(StringTable.Lookup(-1426194871), (object)operation));
            ScriptValue iterable = ArgumentHelper.At(arguments, 0);
            iterator = iterable.GetIterator(this.Realm, IteratorHint.Sync, null);
        }
        catch (ScriptException error)
        {
            reject.Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
            iterator = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// A Results slot counts as filled once it no longer holds the null placeholder added for its
    /// element.
    /// </summary>
    private static bool IsAssigned(ScriptValue value) => value != (ScriptValue)null;

    /// <summary>
    /// Collects fulfilment values in iteration order and resolves with an array of them once every
    /// element has fulfilled and the iterator is done; an element's rejection goes straight to the
    /// shared reject value. Example with two elements: Results becomes [null, null]. If element 1
    /// fulfils with 7, it becomes [null, 7] and nothing happens. When element 0 then fulfils with 3
    /// after iteration has ended, it becomes [3, 7] and that array is resolved.
    /// </summary>
    private ScriptValue WaitForAll(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ArrayScriptHost.CompletionChecker checker = new ArrayScriptHost.CompletionChecker();
        checker.Host = this;
        FunctionHandle handle;
        ScriptCallable resolveMethod;
        ScriptIterator iterator;
        if (!this.PrepareIteration(thisObject, arguments, StringTable.Lookup(-1426194793), out handle, out resolveMethod, out iterator))
            return handle.GetPromise();
        checker.Resolution = handle;
        checker.Results = new List<ScriptValue>();
        checker.Exhausted = false;
        // Notify is bound to this checker, so every element callback and the end of iteration run
        // the same completion test.
        checker.Notify = new Action(checker.CheckCompletion);
        try
        {
            int index = 0;
            while (true)
            {
                ScriptValue item;
                try
                {
                    ScriptObject step;
                    // An error from stepping, or from reading the step's value, rejects the result
                    // without closing the iterator. Errors later in the loop reach the outer
                    // handler, which does close it.
                    if (!iterator.TryStep(out step))
                    {
                        // Setting Exhausted before calling Notify lets the result resolve here
                        // when no slot is still empty. With no elements, TrueForAll on an empty
                        // list is true, so an empty array is resolved.
                        checker.Exhausted = true;
                        checker.Notify();
                        break;
                    }
                    item = step.Get((ScriptValue)ResultKeys.Value);
                }
                catch (ScriptException error)
                {
                    checker.Resolution.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
                    return checker.Resolution.GetPromise();
                }
                // The placeholder is added before the element is resolved, so index points at this
                // slot when the callback writes it later.
                checker.Results.Add((ScriptValue)null);
                // Each element is first passed through the constructor's resolve method, with the
                // constructor as receiver. A throw here ends the loop through the outer handler.
                ScriptValue next = resolveMethod.Call(thisObject, new ScriptValue[1] { item });
                // The element's then property must be callable. If it is not, a TypeError is
                // thrown and handled like any other loop failure: the iterator is closed and the
                // result rejects.
                ScriptCallable then = (object)next.Get((ScriptValue)StringTable.Lookup(-1426223779)) as ScriptCallable;
                if (then != null)
                {
                    // Each element gets its own setter holding its index and a Written flag, so
                    // repeated calls to its fulfilment callback fill the slot only once.
                    ArrayScriptHost.ElementSetter setter = new ArrayScriptHost.ElementSetter();
                    setter.Owner = checker;
                    setter.Index = index;
                    setter.Written = false;
                    NativeFunction onFulfilled = new NativeFunction(this.CurrentContext, string.Empty, new Func<ScriptValue, ScriptValue[], ScriptValue>(setter.SetElement), 1, ValueFlags.Configurable);
                    // Fulfilment goes to the setter, while rejection goes directly to the handle's
                    // reject value with no per-element state.
                    then.Call(next, new ScriptValue[2]
                    {
                        (ScriptValue) onFulfilled,
                        setter.Owner.Resolution.GetRejectValue()
                    });
                }
                else
                    ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426194815));
                ++index;
            }
        }
        catch (ScriptException error)
        {
            // The iterator is closed with a throw completion before rejecting, so an iterable
            // abandoned part-way is notified that iteration stopped.
            iterator.Close(CompletionKind.Throw);
            checker.Resolution.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
            return checker.Resolution.GetPromise();
        }
        return checker.Resolution.GetPromise();
    }

    /// <summary>
    /// Works like WaitForAll, except both outcomes fill the slot. IndexedResolver stores a
    /// fulfilled or rejected entry for each element, and the array of entries is resolved once all
    /// slots are filled and iteration has ended. A rejected element never rejects the result; only
    /// failures of the loop itself do.
    /// </summary>
    private ScriptValue WaitForAllSettled(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ArrayScriptHost.ArrayCompletionChecker checker = new ArrayScriptHost.ArrayCompletionChecker();
        checker.Host = this;
        FunctionHandle handle;
        ScriptCallable resolveMethod;
        ScriptIterator iterator;
        if (!this.PrepareIteration(thisObject, arguments, StringTable.Lookup(-1426194771), out handle, out resolveMethod, out iterator))
            return handle.GetPromise();
        checker.Resolution = handle;
        checker.Results = new List<ScriptValue>();
        checker.Exhausted = false;
        checker.Notify = new Action(checker.CheckArrayCompletion);
        try
        {
            int index = 0;
            while (true)
            {
                ScriptValue item;
                try
                {
                    ScriptObject step;
                    if (!iterator.TryStep(out step))
                    {
                        checker.Exhausted = true;
                        checker.Notify();
                        break;
                    }
                    item = step.Get((ScriptValue)ResultKeys.Value);
                }
                catch (ScriptException error)
                {
                    checker.Resolution.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
                    return checker.Resolution.GetPromise();
                }
                checker.Results.Add((ScriptValue)null);
                ScriptValue next = resolveMethod.Call(thisObject, new ScriptValue[1] { item });
                ScriptCallable then = (object)next.Get((ScriptValue)StringTable.Lookup(-1426223779)) as ScriptCallable;
                if (then != null)
                {
                    // One resolver serves both callbacks of an element and they share one Written
                    // flag, so whichever of fulfil or reject comes first fills the slot and the
                    // other is ignored.
                    ArrayScriptHost.IndexedResolver resolver = new ArrayScriptHost.IndexedResolver();
                    resolver.Owner = checker;
                    resolver.Index = index;
                    resolver.Written = false;
                    NativeFunction onFulfilled = new NativeFunction(this.CurrentContext, string.Empty, new Func<ScriptValue, ScriptValue[], ScriptValue>(resolver.ResolveFirst), 1, ValueFlags.Configurable);
                    NativeFunction onRejected = new NativeFunction(this.CurrentContext, string.Empty, new Func<ScriptValue, ScriptValue[], ScriptValue>(resolver.ResolveSecond), 1, ValueFlags.Configurable);
                    then.Call(next, new ScriptValue[2]
                    {
                        (ScriptValue) onFulfilled,
                        (ScriptValue) onRejected
                    });
                }
                else
                    ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426194815));
                ++index;
            }
        }
        catch (ScriptException error)
        {
            iterator.Close(CompletionKind.Throw);
            checker.Resolution.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
            return checker.Resolution.GetPromise();
        }
        return checker.Resolution.GetPromise();
    }

    /// <summary>
    /// Uses the same null-placeholder test as IsAssigned; the watcher and the array checker use it.
    /// </summary>
    internal static bool IsPresent(ScriptValue value) => value != (ScriptValue)null;

    /// <summary>
    /// Works as the mirror image of WaitForAll. Fulfilment of any element goes straight to the
    /// shared resolve value, while rejection reasons are collected by index. When every element has
    /// rejected and iteration has ended, WatchAll rejects with an object built by the realm's error
    /// constructor from the array of reasons. An empty iterable rejects this way at once, with an
    /// empty array.
    /// </summary>
    private ScriptValue WaitForAny(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ArrayScriptHost.AllSettledWatcher watcher = new ArrayScriptHost.AllSettledWatcher();
        watcher.Host = this;
        FunctionHandle handle;
        ScriptCallable resolveMethod;
        ScriptIterator iterator;
        if (!this.PrepareIteration(thisObject, arguments, StringTable.Lookup(-1426194746), out handle, out resolveMethod, out iterator))
            return handle.GetPromise();
        watcher.Resolution = handle;
        watcher.Results = new List<ScriptValue>();
        watcher.Exhausted = false;
        watcher.Notify = new Action(watcher.WatchAll);
        try
        {
            int index = 0;
            while (true)
            {
                // step is declared outside the try so the handler can inspect whatever step
                // TryStep produced before the failure. When the handler rethrows, the outer
                // handler closes the iterator and then rejects.
                ScriptObject step = null;
                ScriptValue item;
                try
                {
                    if (!iterator.TryStep(out step))
                    {
                        watcher.Exhausted = true;
                        watcher.Notify();
                        break;
                    }
                    item = step.Get((ScriptValue)ResultKeys.Value);
                }
                catch (ScriptException error)
                {
                    // A failed step is rethrown only when the step reports it is done; otherwise
                    // the result rejects without closing the already broken iterator.
                    if ((ScriptValue)step != (ScriptValue)null && step.Get((ScriptValue)StringTable.Lookup(-1426132465)) != (ScriptValue)null && !ValueChecker.IsFalse(step.Get((ScriptValue)StringTable.Lookup(-1426132465))))
                        throw;
                    watcher.Resolution.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
                    return watcher.Resolution.GetPromise();
                }
                watcher.Results.Add((ScriptValue)null);
                ScriptValue next = resolveMethod.Call(thisObject, new ScriptValue[1] { item });
                ScriptCallable then = (object)next.Get((ScriptValue)StringTable.Lookup(-1426223779)) as ScriptCallable;
                if (then != null)
                {
                    // Each element's setter stores its rejection reason in its slot once. Its
                    // Owner is the watcher, whose Resolution also supplies the fulfilment
                    // callback.
                    ArrayScriptHost.DeferredElementSetter setter = new ArrayScriptHost.DeferredElementSetter();
                    setter.Owner = watcher;
                    setter.Index = index;
                    setter.Written = false;
                    NativeFunction onRejected = new NativeFunction(this.CurrentContext, string.Empty, new Func<ScriptValue, ScriptValue[], ScriptValue>(setter.SetDeferredElement), 1, ValueFlags.Configurable);
                    then.Call(next, new ScriptValue[2]
                    {
                        setter.Owner.Resolution.GetResolveValue(),
                        (ScriptValue) onRejected
                    });
                }
                else
                    ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426194815));
                ++index;
            }
        }
        catch (ScriptException error)
        {
            iterator.Close(CompletionKind.Throw);
            watcher.Resolution.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
            return watcher.Resolution.GetPromise();
        }
        return watcher.Resolution.GetPromise();
    }

    /// <summary>
    /// Wires every element to the same resolve function and reject value of one handle and keeps no
    /// per-element state, so settlement is left to whichever element calls them first. Unlike the
    /// other three, reaching the end of iteration settles nothing, so an empty iterable returns a
    /// promise this method never settles.
    /// </summary>
    private ScriptValue WaitForFirst(ScriptValue thisObject, ScriptValue[] arguments)
    {
        FunctionHandle prepared;
        ScriptCallable resolveMethod;
        ScriptIterator iterator;
        if (!this.PrepareIteration(thisObject, arguments, StringTable.Lookup(-1426194704), out prepared, out resolveMethod, out iterator))
            return prepared.GetPromise();
        FunctionHandle handle = prepared;
        try
        {
            while (true)
            {
                ScriptValue item;
                try
                {
                    ScriptObject step;
                    if (!iterator.TryStep(out step))
                        break;
                    item = step.Get((ScriptValue)ResultKeys.Value);
                }
                catch (ScriptException error)
                {
                    handle.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
                    return handle.GetPromise();
                }
                ScriptValue next = resolveMethod.Call(thisObject, new ScriptValue[1] { item });
                // then is invoked by name through InvokeMember with the handle's resolve function
                // and reject value. A ScriptException raised here goes to the outer handler.
                this.CurrentContext.InvokeMember(next, (ScriptValue)StringTable.Lookup(-1426223779), new ScriptValue[2]
                {
                    (ScriptValue)(object) handle.GetResolve(),
                    handle.GetRejectValue()
                });
            }
        }
        catch (ScriptException error)
        {
            iterator.Close(CompletionKind.Throw);
            handle.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { error.GetErrorValue() });
            return handle.GetPromise();
        }
        return handle.GetPromise();
    }

    /// <summary>
    /// Requires constructor to be a function, then reads its property under the same key that
    /// ApplyFirstArgument is registered with, and requires that property to be callable. The null
    /// return after ThrowTypeError is reached only if that call returns.
    /// </summary>
    private ScriptCallable GetResolveMethod(ScriptValue constructor)
    {
        ScriptValue.RequireFunction(this.CurrentContext, constructor);
        ScriptCallable resolve = (object)constructor.Get((ScriptValue)StringTable.Lookup(-1426195225)) as ScriptCallable;
        if (resolve != null)
            return resolve;
        ErrorReporter.ThrowTypeError(this.Realm, StringTable.Lookup(-1426194717));
        return (ScriptCallable)null;
    }

    /// <summary>
    /// Builds a handle by constructing value with a native executor of length 2, passing value
    /// again as the second argument to CreateInstance. The executor stores the two arguments it
    /// receives in an ArgumentCapture. After construction both must be callable, or a TypeError is
    /// thrown, so a constructor that never calls its executor fails here. The handle keeps the
    /// promise, both callables and the raw captured values.
    /// </summary>
    internal static FunctionHandle CreateHandle(BindingContext context, ScriptValue value)
    {
        ArrayScriptHost.ArgumentCapture capture = new ArrayScriptHost.ArgumentCapture();
        capture.Engine = context;
        ScriptFunctionValue constructor = ScriptValue.RequireFunction(capture.Engine, value);
        // Both captured slots start as null so the first executor call is accepted.
        capture.FirstArgument = null;
        capture.SecondArgument = null;
        Func<ScriptValue, ScriptValue[], ScriptValue> executorBody = new Func<ScriptValue, ScriptValue[], ScriptValue>(capture.CaptureArguments);
        NativeFunction executor = new NativeFunction(capture.Engine, string.Empty, executorBody, 2, ValueFlags.Configurable);
        ScriptObject promise = constructor.CreateInstance(new ScriptValue[1] { (ScriptValue) executor }, value);
        ScriptCallable resolve = (ScriptCallable)null;
        ScriptCallable reject = (ScriptCallable)null;
        ScriptCallable first = (object)capture.FirstArgument as ScriptCallable;
        if (first != null)
            resolve = first;
        else
            ErrorReporter.ThrowTypeError(capture.Engine.GetRealm(), StringTable.Lookup(-1426194717));
        ScriptCallable second = (object)capture.SecondArgument as ScriptCallable;
        if (second != null)
            reject = second;
        else
            ErrorReporter.ThrowTypeError(capture.Engine.GetRealm(), StringTable.Lookup(-1426194685));
        return new FunctionHandle(promise, resolve, reject, capture.FirstArgument, capture.SecondArgument);
    }

    private sealed partial class ArgumentCapture
    {
        /// <summary>
        /// A later call throws once either slot holds something other than null or undefined. If
        /// only undefined values were captured, a second call is accepted and overwrites them.
        /// </summary>
        internal ScriptValue CaptureArguments(ScriptValue thisObject, ScriptValue[] arguments)
        {
            if ((this.FirstArgument != (ScriptValue)null && this.FirstArgument != ScriptValue.Undefined) || (this.SecondArgument != (ScriptValue)null && this.SecondArgument != ScriptValue.Undefined))
                ErrorReporter.ThrowTypeError(this.Engine.GetRealm(), StringTable.Lookup(-1426195324));
            this.FirstArgument = ArgumentHelper.At(arguments, 0);
            this.SecondArgument = ArgumentHelper.At(arguments, 1);
            return ScriptValue.Undefined;
        }
    }

    private sealed partial class ElementSetter
    {
        /// <summary>
        /// Written guards the slot: only the first call stores its argument and notifies the
        /// checker, and later calls just return undefined.
        /// </summary>
        internal ScriptValue SetElement(ScriptValue thisObject, ScriptValue[] arguments)
        {
            if (!this.Written)
            {
                this.Written = true;
                this.Owner.Results[this.Index] = ArgumentHelper.At(arguments, 0);
                this.Owner.Notify();
            }
            return ScriptValue.Undefined;
        }
    }

    private sealed partial class CompletionChecker
    {
        /// <summary>
        /// Resolves with an array built from Results, in index order, when every slot is filled and
        /// iteration has ended. It runs after each slot is written and once at the end of
        /// iteration, so whichever of these comes last triggers the resolution.
        /// </summary>
        internal void CheckCompletion()
        {
            if (this.Results.TrueForAll(new Predicate<ScriptValue>(ArrayScriptHost.IsAssigned)) & this.Exhausted)
            {
                CellPosition values = this.Host.Realm.GetIntrinsics().GetArrayConstructor().CreateArray(this.Results);
                this.Resolution.GetResolve().Call(ScriptValue.Undefined, new ScriptValue[1] { values });
            }
        }
    }

    private sealed partial class IndexedResolver
    {
        /// <summary>
        /// Fills the slot with a new two-property object: a status key set to one fixed string and
        /// a second key holding the fulfilment value.
        /// </summary>
        internal ScriptValue ResolveFirst(ScriptValue thisObject, ScriptValue[] arguments)
        {
            if (!this.Written)
            {
                this.Written = true;
                ScriptObject entry = this.Owner.Host.GetCurrentContext().GetRealm().GetIntrinsics().GetObjectConstructor().CreateObject(2);
                entry.FastSet(StringTable.Lookup(-1427417239), (ScriptValue)StringTable.Lookup(-1426195355));
                entry.FastSet(StringTable.Lookup(-1427161195), ArgumentHelper.At(arguments, 0));
                this.Owner.Results[this.Index] = (ScriptValue)entry;
                this.Owner.Notify();
            }
            return ScriptValue.Undefined;
        }

        /// <summary>
        /// This is the rejected counterpart: it writes the same status key with a different string
        /// and stores the reason under another key. It shares Written with ResolveFirst, so once
        /// either has run the other does nothing.
        /// </summary>
        internal ScriptValue ResolveSecond(ScriptValue thisObject, ScriptValue[] arguments)
        {
            if (!this.Written)
            {
                this.Written = true;
                ScriptObject entry = this.Owner.Host.GetCurrentContext().GetRealm().GetIntrinsics().GetObjectConstructor().CreateObject(2);
                entry.FastSet(StringTable.Lookup(-1427417239), (ScriptValue)StringTable.Lookup(-1426195307));
                entry.FastSet(StringTable.Lookup(-1428002410), ArgumentHelper.At(arguments, 0));
                this.Owner.Results[this.Index] = (ScriptValue)entry;
                this.Owner.Notify();
            }
            return ScriptValue.Undefined;
        }
    }

    private sealed partial class AllSettledWatcher
    {
        /// <summary>
        /// Rejects only when every element has contributed a reason and iteration has ended. The
        /// array of reasons is the single argument to the realm's error constructor, and the
        /// constructed object becomes the rejection value.
        /// </summary>
        internal void WatchAll()
        {
            if (this.Results.TrueForAll(new Predicate<ScriptValue>(ArrayScriptHost.IsPresent)) & this.Exhausted)
            {
                CellPosition errors = this.Host.Realm.GetIntrinsics().GetArrayConstructor().CreateArray(this.Results);
                this.Resolution.GetReject().Call(ScriptValue.Undefined, new ScriptValue[1] { (ScriptValue)ScriptObject.Construct(this.Host.Realm.GetIntrinsics().GetErrorConstructor(), new ScriptValue[1] { errors }, null) });
            }
        }
    }

    [Serializable]
    private sealed partial class DefaultScriptFunctions
    {
        /// <summary>
        /// Creates the single shared instance whose Identity method backs the species getter.
        /// </summary>
        static DefaultScriptFunctions() => Instance = new ArrayScriptHost.DefaultScriptFunctions();

        /// <summary>
        /// Returns the receiver, so reading the species property yields the object it was read
        /// from.
        /// </summary>
        internal ScriptValue Identity(ScriptValue thisObject, ScriptValue[] arguments) => thisObject;

        /// <summary>
        /// Ignores scope and state and wraps only the context.
        /// </summary>
        internal ScriptAdapter CreateAdapter(BindingContext context, Scope scope, object state) => new ScriptAdapter(context);
    }

    private sealed partial class DeferredElementSetter
    {
        /// <summary>
        /// Does the same once-only write as ElementSetter, but the stored value is a rejection
        /// reason and the owner is the AllSettledWatcher.
        /// </summary>
        internal ScriptValue SetDeferredElement(ScriptValue thisObject, ScriptValue[] arguments)
        {
            if (!this.Written)
            {
                this.Written = true;
                this.Owner.Results[this.Index] = ArgumentHelper.At(arguments, 0);
                this.Owner.Notify();
            }
            return ScriptValue.Undefined;
        }
    }

    private sealed partial class ArrayCompletionChecker
    {
        /// <summary>
        /// Resolves with the array of status entries once all slots are filled and iteration has
        /// ended, using the same test as CompletionChecker.
        /// </summary>
        internal void CheckArrayCompletion()
        {
            if (this.Results.TrueForAll(new Predicate<ScriptValue>(ArrayScriptHost.IsPresent)) & this.Exhausted)
            {
                CellPosition values = this.Host.Realm.GetIntrinsics().GetArrayConstructor().CreateArray(this.Results);
                this.Resolution.GetResolve().Call(ScriptValue.Undefined, new ScriptValue[1] { values });
            }
        }
    }
}
