/*
 * Provides a callable object whose four registered native methods create new instances through the
 * constructor passed as the receiver, and then settle those instances from one or many input
 * values, in the shape of a promise capability. CreateContext does the construction: it hands an
 * executor to the receiver's Combine, captures the two callables that the executor receives, and
 * returns them together with the new instance. Every method then settles that instance only
 * through those callables. InvokeAll and InvokeRace walk an iterable argument and pass each
 * element through the receiver's own resolve member, found by GetResolveFunction. They attach
 * handlers through the member that each result holds under one shared key, and they turn an
 * EvalException raised after the capability exists into a rejection.
 */
using System;
using System.Collections.Generic;

internal sealed class ArrayFunction : FunctionBase, IPathCombiner
{
  /// <summary>
  /// Name passed to the base constructor; this one static instance is shared by every
  /// ArrayFunction.
  /// </summary>
  private static readonly StringValue FunctionName = new StringValue(StringTable2.GetString2(2121120092));

  /// <summary>
  /// Evaluator built in the constructor with this object as its path combiner; the same evaluator
  /// is exposed through PrototypeDescriptor.
  /// </summary>
  private Evaluator engine;

  internal ArrayFunction(EvaluationContext2 context, CellReference reference, ExpressionFunctionLibrary functionPrototype, ObjectPrototype objectPrototype)
    : base(context, reference, ArrayFunction.FunctionName)
  {
    this.Prototype = functionPrototype;
    // The engine is stored before PrototypeDescriptor is built below, because that descriptor
    // reads it back through GetEngine.
    this.SetEngine(new Evaluator(context, reference, (IPathCombiner) this, objectPrototype));
    // The reported length is 1 and stays configurable, while the prototype descriptor is marked
    // AllForbidden.
    this.LengthDescriptor = new ValueWrapper2((ScriptValue) 1, ValueKind2.Configurable);
    this.PrototypeDescriptor = new ValueWrapper2((ScriptValue) this.GetEngine(), ValueKind2.AllForbidden);
  }

  internal Evaluator GetEngine() => this.engine;

  private void SetEngine(Evaluator value) => this.engine = value;

  protected override void RegisterFunctions()
  {
    // The table is sized for five entries but receives four. Each entry is a native function of
    // declared length 1, wrapped as Configurable and then as NonEnumerable.
    FunctionTable table = new FunctionTable(5, false);
    table[(SymbolKey) StringTable2.GetString2(2121118641)] = new ValueWrapper2(new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121118641),
      new Func<ScriptValue, ScriptValue[], ScriptValue>(this.InvokeFilter), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable));
    table[(SymbolKey) StringTable2.GetString2(2121118655)] = new ValueWrapper2(new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121118655),
      new Func<ScriptValue, ScriptValue[], ScriptValue>(this.InvokeReject), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable));
    table[(SymbolKey) StringTable2.GetString2(2122075654)] = new ValueWrapper2(new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2122075654),
      new Func<ScriptValue, ScriptValue[], ScriptValue>(this.InvokeAll), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable));
    table[(SymbolKey) StringTable2.GetString2(2121118636)] = new ValueWrapper2(new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121118636),
      new Func<ScriptValue, ScriptValue[], ScriptValue>(this.InvokeRace), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable));
    this.SetProperties(table);
    // The species symbol gets a getter that returns its receiver unchanged and an undefined
    // setter, so reading it on a constructor yields that constructor.
    ArgumentSet symbols = new ArgumentSet(1);
    symbols[Keys2.Species] = new Binding((ScriptValue) new NativeFunction(this.CompilationHost, StringTable2.GetString2(2121107640),
      new Func<ScriptValue, ScriptValue[], ScriptValue>((thisObject, arguments) => thisObject), 0, ValueKind2.Configurable), ScriptValue.Undefined, ValueKind2.Configurable);
    this.SetSymbols(symbols);
  }

  public override ScriptValue Invoke(ScriptValue thisObject, ScriptValue[] arguments)
  {
    // Calling the object directly only reports an error and yields null; instances come from the
    // Combine call in CreateContext instead.
    ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118615));
    return null;
  }

  internal ScriptValue InvokeFilter(ScriptValue thisObject, ScriptValue[] arguments)
  {
    // Both checks guard CreateContext, which casts the receiver and calls Combine on it.
    if (!thisObject.IsObject())
      ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118669));
    if (!(thisObject is IPathCombiner))
      ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118231));
    ScriptValue value = ValueArrayExtensions.GetOrDefault(arguments, 0);
    // Shortcut: an object whose constructor property is the same value as the receiver is returned
    // as it is, and no new instance is built.
    if (ValueChecks.IsObject(value))
    {
      if (ScriptValue.SameValue(value.GetProperty((ScriptValue) Constant.Constructor), thisObject))
        return value;
    }
    // Otherwise a fresh instance is built, its resolve callable is applied to the value with an
    // undefined this, and the new instance is returned.
    ResolvedReference capability = ArrayFunction.CreateContext(this.CompilationHost, thisObject);
    capability.Deconstruct(out ScriptValue promise, out IFunctionApplier resolve, out IFunctionApplier reject, out ScriptValue rejectArgument);
    resolve.Apply(ScriptValue.Undefined, new ScriptValue[1]
    {
      value
    });
    return promise;
  }

  private ScriptValue InvokeReject(ScriptValue thisObject, ScriptValue[] arguments)
  {
    if (!thisObject.IsObject())
      ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118288));
    if (!(thisObject is IPathCombiner))
      ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118394));
    // There is no shortcut here, unlike InvokeFilter: even an object built by this receiver is
    // wrapped in a new instance that is rejected with it as the reason.
    ScriptValue reason = ValueArrayExtensions.GetOrDefault(arguments, 0);
    ResolvedReference capability = ArrayFunction.CreateContext(this.CompilationHost, thisObject);
    capability.Deconstruct(out ScriptValue promise, out IFunctionApplier resolve, out IFunctionApplier reject, out ScriptValue rejectArgument);
    reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
    {
      reason
    });
    return promise;
  }

  private ScriptValue InvokeAll(ScriptValue thisObject, ScriptValue[] arguments)
  {
    // results holds one slot per element in input order, and complete records that the cursor ran
    // out. Flush and every per-element callback capture both of them.
    List<ScriptValue> results = null;
    bool complete = false;
    if (!thisObject.IsObject())
      ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118450));
    ResolvedReference capability = ArrayFunction.CreateContext(this.CompilationHost, thisObject);
    capability.Deconstruct(out ScriptValue promise, out IFunctionApplier resolve, out IFunctionApplier reject, out ScriptValue rejectArgument);
    IFunctionApplier promiseResolve;
    try
    {
      // Looking up the receiver's resolve member can raise; that failure rejects the new instance
      // instead of propagating.
      promiseResolve = this.GetResolveFunction(thisObject);
    }
    catch (EvalException ex)
    {
      reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
      {
        ex.GetErrorValue()
      });
      return promise;
    }
    SequenceCursor iterator;
    try
    {
      if (arguments.Length == 0)
        ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118425));
      // The first argument becomes a cursor synchronously. A missing argument is reported first,
      // and any EvalException raised here also becomes a rejection.
      iterator = ValueArrayExtensions.GetOrDefault(arguments, 0).ResolveOrThrow(this.Session, CallMode.Sync, (IFunctionApplier) null);
    }
    catch (EvalException ex)
    {
      reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
      {
        ex.GetErrorValue()
      });
      return promise;
    }
    results = new List<ScriptValue>();
    complete = false;
    try
    {
      int position = 0;
      while (true)
      {
        ScriptValue next;
        try
        {
          // At the end of input, complete is set before Flush. If every element has already
          // fulfilled, the aggregate resolves now; otherwise the last callback to arrive resolves
          // it.
          if (!iterator.TryGetNext(out ResultValue2 item))
          {
            complete = true;
            Flush();
            break;
          }
          next = item.GetProperty((ScriptValue) Constant.Value);
        }
        catch (EvalException ex)
        {
          // Failures while advancing the cursor or reading an item's value reject directly,
          // without the Visit call that the outer handler makes.
          reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
          {
            ex.GetErrorValue()
          });
          return promise;
        }
        // The slot is reserved before subscribing, so results[index] already exists whenever the
        // callback writes to it.
        results.Add((ScriptValue) null);
        // Each element goes through the receiver's resolve member, and then the result's member
        // under the same key used in InvokeRace is looked up; a non-callable member is reported.
        ScriptValue nextPromise = promiseResolve.Apply(thisObject, new ScriptValue[1]{ next });
        IFunctionApplier thenFunction = nextPromise.GetProperty((ScriptValue) StringTable2.GetString2(2121119015)) as IFunctionApplier;
        if (thenFunction != null)
        {
          // index copies position for this element, because position is declared outside the loop.
          // Capturing position directly would let every callback see its final value: with three
          // elements, each would write slot 3 instead of slots 0, 1 and 2.
          int index = position;
          // alreadyCalled keeps a repeated fulfilment of the same element from overwriting its
          // slot or flushing again.
          bool alreadyCalled = false;
          NativeFunction onFulfilled = new NativeFunction(this.CompilationHost, string.Empty, new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, values) =>
          {
            if (!alreadyCalled)
            {
              alreadyCalled = true;
              results[index] = ValueArrayExtensions.GetOrDefault(values, 0);
              Flush();
            }
            return ScriptValue.Undefined;
          }), 1, ValueKind2.Configurable);
          // rejectArgument, the raw second executor argument, is the rejection handler, so any
          // element's rejection goes straight to the aggregate's reject.
          thenFunction.Apply(nextPromise, new ScriptValue[2]
          {
            (ScriptValue) onFulfilled,
            rejectArgument
          });
        }
        else
          ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118994));
        ++position;
      }
    }
    catch (EvalException ex)
    {
      // Errors from resolving or subscribing an element land here; the cursor is visited with
      // EncodingKind.Throw before the aggregate is rejected.
      iterator.Visit(EncodingKind.Throw);
      reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
      {
        ex.GetErrorValue()
      });
      return promise;
    }
    // When the input had no elements, resolve with a new zero-length list.
    if (results.Count == 0)
      resolve.Apply(ScriptValue.Undefined, new ScriptValue[1]
      {
        this.Session.GetServices().GetRenderGraph().CreateList(0UL, null)
      });
    return promise;

    void Flush()
    {
      // Resolves only when every slot is non-null and the input is exhausted, and & evaluates both
      // sides. For example, with slots [a, null, c] nothing happens; the callback that fills the
      // middle slot resolves with [a, b, c] in input order, not in arrival order.
      if (results.TrueForAll(value => value != null) & complete)
      {
        ArgumentBuilder values = this.Session.GetServices().GetRenderGraph().CreateFromList(results);
        resolve.Apply(ScriptValue.Undefined, new ScriptValue[1]{ values });
      }
    }
  }

  private ScriptValue InvokeRace(ScriptValue thisObject, ScriptValue[] arguments)
  {
    // Race keeps no result list: each element's handler pair is the aggregate's own resolve and
    // rejectArgument, so every element settles the same instance.
    if (!thisObject.IsObject())
      ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118450));
    ResolvedReference capability = ArrayFunction.CreateContext(this.CompilationHost, thisObject);
    capability.Deconstruct(out ScriptValue promise, out IFunctionApplier resolve, out IFunctionApplier reject, out ScriptValue rejectArgument);
    IFunctionApplier promiseResolve;
    try
    {
      promiseResolve = this.GetResolveFunction(thisObject);
    }
    catch (EvalException ex)
    {
      reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
      {
        ex.GetErrorValue()
      });
      return promise;
    }
    SequenceCursor iterator;
    try
    {
      if (arguments.Length == 0)
        ErrorReporter.Report(this.Session, StringTable2.GetString2(2121118425));
      iterator = ValueArrayExtensions.GetOrDefault(arguments, 0).ResolveOrThrow(this.Session, CallMode.Sync, (IFunctionApplier) null);
    }
    catch (EvalException ex)
    {
      reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
      {
        ex.GetErrorValue()
      });
      return promise;
    }
    try
    {
      while (true)
      {
        ScriptValue next;
        try
        {
          // Running out of input simply ends the loop; with no elements, nothing here settles the
          // returned instance.
          if (!iterator.TryGetNext(out ResultValue2 item))
            break;
          next = item.GetProperty((ScriptValue) Constant.Value);
        }
        catch (EvalException ex)
        {
          reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
          {
            ex.GetErrorValue()
          });
          return promise;
        }
        ScriptValue nextPromise = promiseResolve.Apply(thisObject, new ScriptValue[1]{ next });
        this.CompilationHost.InvokeMember(nextPromise, (ScriptValue) StringTable2.GetString2(2121119015), new ScriptValue[2]
        {
          (ScriptValue) (object) resolve,
          rejectArgument
        });
      }
    }
    catch (EvalException ex)
    {
      // As in InvokeAll, errors from resolving or subscribing an element visit the cursor with
      // EncodingKind.Throw before the rejection.
      iterator.Visit(EncodingKind.Throw);
      reject.Apply(ScriptValue.Undefined, new ScriptValue[1]
      {
        ex.GetErrorValue()
      });
      return promise;
    }
    return promise;
  }

  private IFunctionApplier GetResolveFunction(ScriptValue constructor)
  {
    // The cast result is discarded. The key read next is the same string-table entry under which
    // RegisterFunctions installs InvokeFilter.
    ScriptValue.CastTo(this.CompilationHost, constructor);
    IFunctionApplier resolve = constructor.GetProperty((ScriptValue) StringTable2.GetString2(2121118641)) as IFunctionApplier;
    if (resolve == null)
    {
      ErrorReporter.Report(this.Session, StringTable2.GetString2(2121119094));
      return (IFunctionApplier) null;
    }
    return resolve;
  }

  internal static ResolvedReference CreateContext(EvaluationContext2 context, ScriptValue constructor)
  {
    // The receiver must cast to IPathCombiner; its Combine builds the new instance, with the
    // receiver passed as the second argument.
    IPathCombiner instance = ScriptValue.CastTo(context, constructor);
    ScriptValue first = null;
    ScriptValue second = null;
    // The executor records the two values it is given. A later call made after either value was
    // set to something other than undefined is reported.
    NativeFunction executor = new NativeFunction(context, string.Empty, new Func<ScriptValue, ScriptValue[], ScriptValue>((thisObject, arguments) =>
    {
      if (first != null && first != ScriptValue.Undefined || second != null && second != ScriptValue.Undefined)
        ErrorReporter.Report(context.GetSession(), StringTable2.GetString2(2121118583));
      first = ValueArrayExtensions.GetOrDefault(arguments, 0);
      second = ValueArrayExtensions.GetOrDefault(arguments, 1);
      return ScriptValue.Undefined;
    }), 2, ValueKind2.Configurable);
    // first and second are read right after Combine returns, so they hold values only if Combine
    // has called the executor by then; if it has not, both checks below report.
    ResultValue2 created = instance.Combine(new ScriptValue[1]
    {
      (ScriptValue) executor
    }, constructor);
    IFunctionApplier resolve = null;
    IFunctionApplier reject = null;
    IFunctionApplier resolveFunction = first as IFunctionApplier;
    if (resolveFunction != null)
      resolve = resolveFunction;
    else
      ErrorReporter.Report(context.GetSession(), StringTable2.GetString2(2121119094));
    IFunctionApplier rejectFunction = second as IFunctionApplier;
    if (rejectFunction != null)
      reject = rejectFunction;
    else
      ErrorReporter.Report(context.GetSession(), StringTable2.GetString2(2121119062));
    // The raw second value is returned alongside the instance and the checked callables; InvokeAll
    // and InvokeRace pass it to each element as the rejection handler.
    return new ResolvedReference(created, resolve, reject, second);
  }
}
