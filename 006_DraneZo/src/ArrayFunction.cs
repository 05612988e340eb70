/*
 * Builds the script-visible array constructor, which owns an ArrayPrototypeObject made in its
 * constructor and published as its frozen prototype descriptor. It registers three static
 * callbacks and one Builtin09 symbol entry. Its many CreateArray and BuildTez entry points all end
 * in CreateTez, which allocates an ObjectSet of a given length and prototype. FromItems takes one
 * of three routes: an iterator found on the value (drained by the nested ArrayFiller), a wrapped
 * host IEnumerable, or an array-like read by index through CopyFromList. ResolveArrayAccess picks
 * the constructor that builds a derived array from an existing one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ArrayFunction : FunctionBase2
{
  /// <summary>
  /// Name handle given to the base constructor, built once in the static constructor from a decoded
  /// string.
  /// </summary>
  private static readonly InternedText TypeHandle;
  /// <summary>
  /// Prototype created in the constructor; CreateTez and the BuildTez helpers fall back to it
  /// whenever no prototype is supplied.
  /// </summary>
  private ArrayPrototypeObject innerItem;

  static ArrayFunction() => ArrayFunction.TypeHandle = new InternedText(StringDecoder2.GetString(1580927358));

  internal ArrayFunction(Context6 variableStorage, ContextState runtime, FunctionPrototype nameMapping, ObjectPrototype module)
    : base(variableStorage, runtime, ArrayFunction.TypeHandle)
  {
    this.Prototype = nameMapping;
    // The inner prototype must be stored before the next two lines, because the prototype
    // descriptor reads it back through GetInner and would otherwise hold null.
    this.SetInner(new ArrayPrototypeObject(variableStorage, runtime, this, module));
    this.LengthDescriptor = new ValueDescriptor((ScriptValue2) 1, BindingFlags2.Configurable);
    this.PrototypeDescriptor = new ValueDescriptor((ScriptValue2) this.GetInner(), BindingFlags2.Frozen);
  }

  internal ArrayPrototypeObject GetInner() => this.innerItem;

  private void SetInner(ArrayPrototypeObject prototype) => this.innerItem = prototype;

  /// <summary>
  /// Each callback is stored under the same decoded name it is created with: FromItems and
  /// IsArrayCall with arity 1, OfItems with arity 0. The symbol table then gets a single Builtin09
  /// entry, a LinkedShape built from the ReturnSelf callback and Undefined.
  /// </summary>
  protected override void RegisterSignatures()
  {
    ArgumentList properties = new ArgumentList(3, false);
    CallbackFunction stub1 = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1580472377), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.FromItems), 1, BindingFlags2.Configurable);
    properties.Add((CachedString) StringDecoder2.GetString(1580472377), new ValueDescriptor(new ValueDescriptor((ScriptValue2) stub1, BindingFlags2.Default)));
    CallbackFunction stub2 = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1579498634), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ArrayFunction.IsArrayCall), 1, BindingFlags2.Frozen);
    properties.Add((CachedString) StringDecoder2.GetString(1579498634), new ValueDescriptor(new ValueDescriptor((ScriptValue2) stub2, BindingFlags2.Default)));
    CallbackFunction stub3 = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1580957281), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.OfItems), 0, BindingFlags2.Configurable);
    properties.Add((CachedString) StringDecoder2.GetString(1580957281), new ValueDescriptor(new ValueDescriptor((ScriptValue2) stub3, BindingFlags2.Default)));
    ArgumentList registered = properties;
    this.SetProperties(registered);
    ExportTable symbols = new ExportTable(1);
    CallbackFunction stub4 = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1579498648), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ArrayFunction.ReturnSelf), 0, BindingFlags2.Configurable);
    symbols[NameRegistry3.Builtin09] = new LinkedShape((ScriptValue2) stub4, ScriptValue2.Undefined, BindingFlags2.Configurable);
    this.SetSymbols(symbols);
  }

  private ScriptValue2 FromItems(ScriptValue2 constructor, ScriptValue2[] arguments)
  {
    ScriptValue2 items = MfnArrayExtensions.ElementAt(arguments, 0);
    ArrayObject result;
    ScriptValue2 mapArgument = MfnArrayExtensions.ElementAt(arguments, 1);
    // The mapping argument is turned into a callable only when it is not undefined; otherwise
    // mapper stays null and items are copied unchanged.
    IColorMixer mapper = !BigNumberHelper.IsUndefined(mapArgument) ? this.GetCallable(mapArgument) : (IColorMixer) null;
    ScriptValue2 thisArgument = MfnArrayExtensions.ElementAt(arguments, 2);
    // A null or undefined source throws before any method lookup on it is tried.
    if (BigNumberHelper.IsNullOrUndefined(items))
      ThrowHelper2.ThrowNotAllowed(Engine, StringDecoder2.GetString(1579498685));
    // If the source has a Builtin04 method, the iterator route is taken and the other two routes
    // are skipped.
    IColorMixer iteratorMethod = ArrayObject.GetMethod(Engine, items, (ScriptValue2) NameRegistry3.Builtin04);
    if (iteratorMethod != null)
    {
      IRequestResolver runtimeLibrary = constructor as IRequestResolver;
      // Only a constructor that differs from this function and implements IRequestResolver builds
      // the result, with no arguments; otherwise the result is an empty array using the inner
      // prototype.
      if (!object.ReferenceEquals((object) this, (object) constructor) && runtimeLibrary != null)
      {
        result = runtimeLibrary.Evaluate(Array.Empty<ScriptValue2>(), constructor);
      }
      else
      {
        result = this.CreateTez(0UL, (ArrayObject) null);
      }
      // The iterator is drained synchronously; ArrayFiller writes each item, mapped when a mapper
      // exists, and sets the final length itself.
      ResolvedSymbol iterator = items.GetIterator(Engine, EvalFlags.Sync, iteratorMethod);
      ArrayFunction.ArrayFiller filler = new ArrayFunction.ArrayFiller(this.Realm, thisArgument, result, iterator, mapper);
      filler.Execute();
      return (ScriptValue2) result;
    }
    // A host value holder wrapping an IEnumerable is copied through FromEnumerable; this route
    // does not use constructor, mapper or thisArgument.
    if (items is IValueHolder3)
    {
      if ((items as IValueHolder3).GetValue() is IEnumerable datasource)
      {
        return (ScriptValue2) this.FromEnumerable(datasource);
      }
    }
    ArrayLikeAccessor instance = ArrayLikeAccessor.Create(Engine, items, false);
    return (ScriptValue2) this.CopyFromList(constructor, instance, mapper, thisArgument);
  }

  /// <summary>
  /// Creates the result at the source's length, either through a different IRequestResolver
  /// constructor given that length as its only argument, or through CreateTez. It then copies index
  /// by index, mapping each item with (item, index) when a mapper is present.
  /// </summary>
  private ArrayObject CopyFromList(ScriptValue2 constructor, ArrayLikeAccessor source, IColorMixer mapper, ScriptValue2 thisArgument)
  {
    uint length = source.GetLength();
    IRequestResolver runtimeLibrary = constructor as IRequestResolver;
    ArrayObject result;
    if (runtimeLibrary != null && !object.ReferenceEquals((object) constructor, (object) this))
    {
      ScriptValue2[] all = new ScriptValue2[1]{ (ScriptValue2) length };
      result = ArrayObject.Construct(runtimeLibrary, all, null);
    }
    else
    {
      result = this.CreateTez(length, (ArrayObject) null);
    }
    // The two-slot argument buffer is rented from the realm pool only when mapping, and reused for
    // every call.
    ScriptValue2[] mapArguments = mapper != null ? this.Realm.ArrayPool.Rent(2) : (ScriptValue2[]) null;
    ArrayLikeAccessor target = ArrayLikeAccessor.Create(result, true);
    for (uint index = 0; index < length; ++index)
    {
      ScriptValue2 item = source.GetItem(index);
      if (mapper != null)
      {
        mapArguments[0] = item;
        mapArguments[1] = (ScriptValue2) index;
        item = mapper.Mix(thisArgument, mapArguments);
        // The source length is re-read after each map call, and both the loop bound and the final
        // SetLength use it. Example: a source of length 3 that grows to 5 during mapping is copied
        // through index 4 and ends with length 5.
        length = source.GetLength();
      }
      target.SetItem(index, item);
    }
    if (mapper != null)
      this.Realm.ArrayPool.Return(mapArguments);
    // The length written here is the last value read from the source, so it matches the number of
    // indexes copied.
    target.SetLength(length);
    return result;
  }

  /// <summary>
  /// Builds an array holding the call's arguments in order. When the receiver is a constructor, it
  /// is given the argument count as its single argument; otherwise the account service creates an
  /// array of that count.
  /// </summary>
  private ScriptValue2 OfItems(ScriptValue2 constructor, ScriptValue2[] items)
  {
    int length = items.Length;
    ArrayObject result;
    if (constructor.IsConstructor())
    {
      result = ((IRequestResolver) constructor).Evaluate(new ScriptValue2[1]
      {
        (ScriptValue2) length
      }, constructor);
    }
    else
    {
      result = Engine.GetConfig().GetAccountService().CreateArray(length);
    }
    ObjectSet list = result as ObjectSet;
    if ((ScriptValue2) list != (ScriptValue2) null)
    {
      for (uint index = 0; (long) index < (long) items.Length; ++index)
      {
        ScriptValue2 item = items[(int) index];
        // The third argument is true only for the last index, for example index 2 of three items.
        list.SetItem(index, item, (long) index == (long) items.Length - 1L);
      }
    }
    else
    {
      // When the result is not an ObjectSet, each item becomes a data property keyed "0", "1" and
      // so on, and length is then set to the item count.
      for (uint index = 0; (long) index < (long) items.Length; ++index)
      {
        ScriptValue2 item = items[(int) index];
        ScriptValue2 key = InternedText.FromUInt(index);
        result.CreateDataProperty(key, item);
      }
      result.SetProperty((ScriptValue2) BindFlags.Length, (ScriptValue2) length, true);
    }
    return (ScriptValue2) result;
  }

  /// <summary>
  /// Returns the receiver unchanged; it serves as the Builtin09 entry's function.
  /// </summary>
  private static ScriptValue2 ReturnSelf(ScriptValue2 self, ScriptValue2[] arguments) => self;

  private static ScriptValue2 IsArrayCall(ScriptValue2 self, ScriptValue2[] arguments)
  {
    return ArrayFunction.IsArrayValue(MfnArrayExtensions.ElementAt(arguments, 0));
  }

  /// <summary>
  /// Values that are not ArrayObject give false without any call; ArrayObject values defer to their
  /// own IsArray.
  /// </summary>
  private static ScriptValue2 IsArrayValue(ScriptValue2 value)
  {
    return value is ArrayObject ? (ScriptValue2) ((ArrayObject) value).IsArray() : (ScriptValue2) CachedBoolean.False;
  }

  public override ScriptValue2 ReportError(ScriptValue2 thisObject, ScriptValue2[] arguments)
  {
    // Calling the function is handled exactly like constructing it, with thisObject as the new
    // target.
    return (ScriptValue2) this.Evaluate(arguments, thisObject);
  }

  public ObjectSet CreateArray(ScriptValue2[] listItems) => (ObjectSet) this.Evaluate(listItems, (ScriptValue2) this);

  /// <summary>
  /// An undefined target becomes this function, and the prototype is resolved from the target with
  /// SelectInner as the fallback selector. fixedLength starts as the argument count. A single
  /// numeric argument is instead a validated length: [5] gives length 5, [2.5] throws, and ["a"]
  /// gives length 1.
  /// </summary>
  public override ArrayObject CreateArray(ScriptValue2[] listItems, ScriptValue2 targetObject)
  {
    if (BigNumberHelper.IsUndefined(targetObject))
      targetObject = (ScriptValue2) this;
    ArrayObject targetScriptObject = Engine.GetConfig().DataContextGetter().GetPrototypeFromConstructor(targetObject, new Func<ServiceFactory4, ArrayObject>(ArrayFunction.SelectInner));
    ulong fixedLength = listItems.Length != 0 ? (ulong) listItems.Length : 0UL;
    if (listItems.Length == 1 && BigNumberHelper.IsNumber(listItems[0]))
    {
      double length = ((CachedNumber) listItems[0]).Value;
      this.ValidateLength(length);
      fixedLength = (ulong) length;
    }
    return this.CreateArray(listItems, fixedLength, targetScriptObject);
  }

  private static ArrayObject SelectInner(ServiceFactory4 factory) => (ArrayObject) factory.GetAccountService().GetInner();

  public ObjectSet CreateArray(int fixedLength) => this.CreateArray(Array.Empty<ScriptValue2>(), (uint) fixedLength);

  public ObjectSet CreateArray(uint fixedLength) => this.CreateArray(Array.Empty<ScriptValue2>(), fixedLength);

  public ObjectSet CreateArray(ScriptValue2[] listItems, uint fixedLength)
  {
    return this.CreateArray(listItems, (ulong) fixedLength, (ArrayObject) this.GetInner());
  }

  /// <summary>
  /// A single argument is read by kind. A number is a validated length for an empty array; a host
  /// holder with an IEnumerable goes to FromEnumerable; any other holder gives an empty array; an
  /// ObjectSet is copied through CopyFromList with the default prototype. Any other single value
  /// becomes a one-element array.
  /// </summary>
  private ObjectSet CreateArray(ScriptValue2[] listItems, ulong fixedLength, ArrayObject targetScriptObject)
  {
    if (listItems.Length == 1)
    {
      ScriptValue2 item = listItems[0];
      if (item is CachedNumber)
      {
        CachedNumber number = (CachedNumber) item;
        this.ValidateLength(number.Value);
        return this.CreateTez((ulong) number.Value, targetScriptObject);
      }
      if (item is IValueHolder3)
      {
        if ((item as IValueHolder3).GetValue() is IEnumerable source)
        {
          return this.FromEnumerable(source);
        }
        return this.CreateTez(0UL, targetScriptObject);
      }
      if (item is ObjectSet list)
        return (ObjectSet) this.CopyFromList(ScriptValue2.Undefined, ArrayLikeAccessor.Create((ArrayObject) list, false), (IColorMixer) null, (ScriptValue2) this);
      ObjectSet singleObject = this.CreateTez(fixedLength, targetScriptObject);
      // CreateTez sets the length to the item count, so when the slot exists it is reset to zero
      // before AddRange fills in the items.
      if (singleObject.LengthSlot != null)
        singleObject.LengthSlot.Value = CachedNumber.Zero;
      singleObject.AddRange(listItems);
      return singleObject;
    }
    ObjectSet listObject = this.CreateTez((ulong) listItems.Length, targetScriptObject);
    if (listObject.LengthSlot != null)
      listObject.LengthSlot.Value = CachedNumber.Zero;
    if (listItems.Length != 0)
      listObject.AddRange(listItems);
    return listObject;
  }

  internal ObjectSet CreateTez(ulong fixedLength, ArrayObject targetScriptObject)
  {
    // Lengths above 4294967295 throw, with the requested length appended to the message;
    // 4294967295 itself is accepted.
    if (fixedLength > 4294967295UL)
      ThrowHelper2.ThrowNotAvailable(Engine, StringDecoder2.GetString(1579499372) + fixedLength.ToString());
    if ((ScriptValue2) targetScriptObject == (ScriptValue2) null)
      targetScriptObject = this.GetInner();
    // The checked length is passed as both constructor arguments of the ObjectSet.
    ObjectSet list = new ObjectSet(this.GetContext(), (uint) fixedLength, (uint) fixedLength);
    list.Prototype = targetScriptObject;
    return list;
  }

  private ObjectSet FromEnumerable(IEnumerable datasource)
  {
    // Starts from an empty array and pushes each host object, converted by
    // ScriptValue2.FromObject, through the account service's prototype Push, reusing one rented
    // slot; the slot is returned after the loop.
    ObjectSet list = this.CreateArray(MfnArrayExtensions.Empty);
    ScriptValue2[] pushArguments = this.Realm.ArrayPool.Rent(1);
    foreach (object obj in datasource)
    {
      ScriptValue2 value = ScriptValue2.FromObject(this.GetContext(), obj);
      pushArguments[0] = value;
      Engine.GetConfig().GetAccountService().GetInner().Push(list, pushArguments);
    }
    this.Realm.ArrayPool.Return(pushArguments);
    return list;
  }

  /// <summary>
  /// Presizes through CreateTez with the default prototype, then stores each item at its own index.
  /// </summary>
  public ObjectSet BuildTez(ScriptValue2[] items)
  {
    ObjectSet stub2 = this.CreateTez((ulong) items.Length, (ArrayObject) null);
    for (int index = 0; index < items.Length; ++index)
    {
      ScriptValue2 item = items[index];
      stub2.SetItem((uint) index, item, false);
    }
    return stub2;
  }

  internal ObjectSet BuildTez(List<ScriptValue2> items)
  {
    ObjectSet stub2 = this.CreateTez((ulong) items.Count, (ArrayObject) null);
    for (int index = 0; index < items.Count; ++index)
    {
      ScriptValue2 item = items[index];
      stub2.SetItem((uint) index, item, false);
    }
    return stub2;
  }

  /// <summary>
  /// Non-array sources always get a plain array. Otherwise the source's constructor property is
  /// read.
  /// </summary>
  internal ArrayObject ResolveArrayAccess(ArrayObject source, ulong length)
  {
    if (!source.IsArray())
      return (ArrayObject) this.CreateTez(length, (ArrayObject) null);
    ScriptValue2 constructor = source.Get((ScriptValue2) BindFlags.Constructor);
    if (constructor.IsConstructor())
    {
      ContextState currentEngine = this.Realm.GetGlobal().OwnerEngine;
      ContextState constructorEngine = this.GetEngineOf(constructor);
      // Another engine's own array constructor counts as undefined, so the result is built in this
      // realm instead.
      if ((object) currentEngine != (object) constructorEngine && (object) constructor == (object) constructorEngine.GetConfig().GetAccountService())
        constructor = ScriptValue2.Undefined;
    }
    // An object constructor is replaced by its Builtin09 value, and a null value counts as
    // undefined.
    if (BigNumberHelper.IsObject(constructor))
    {
      constructor = constructor.Get((ScriptValue2) NameRegistry3.Builtin09);
      if (BigNumberHelper.IsNull(constructor))
        constructor = ScriptValue2.Undefined;
    }
    if (BigNumberHelper.IsUndefined(constructor))
      return (ArrayObject) this.CreateTez(length, (ArrayObject) null);
    if (!constructor.IsConstructor())
      ThrowHelper2.ThrowNotAllowed(Engine, string.Format(StringDecoder2.GetString(1579499376), (object) constructor));
    // The chosen constructor receives the length as a single number argument.
    return ((IRequestResolver) constructor).Evaluate(new ScriptValue2[1]
    {
      CachedNumber.Create(length)
    }, constructor);
  }

  /// <summary>
  /// Same as BuildTez, but the length is also written explicitly after the loop as the number of
  /// items stored.
  /// </summary>
  internal ObjectSet BuildTezGeneric<T>(List<T> items) where T : ScriptValue2
  {
    ObjectSet array = this.CreateTez((uint) items.Count, (ArrayObject) null);
    int index = 0;
    while (index < items.Count)
    {
      T obj = items[index];
      array.SetItem((uint) index, (ScriptValue2) obj, false);
      checked { ++index; }
    }
    array.SetLength((ulong) (uint) index);
    return array;
  }

  internal ObjectSet BuildTezGeneric<T>(T[] items) where T : ScriptValue2
  {
    ObjectSet array = this.CreateTez((uint) items.Length, (ArrayObject) null);
    int index = 0;
    while (index < items.Length)
    {
      T obj = items[index];
      array.SetItem((uint) index, (ScriptValue2) obj, false);
      checked { ++index; }
    }
    array.SetLength((ulong) (uint) index);
    return array;
  }

  private void ValidateLength(double length)
  {
    // Rejects negatives, values above 9007199254740991, and non-integers; NaN fails the last test
    // because it never equals itself. Example: 3.0 passes, while 3.5 fails since (long)3.5 is 3. A
    // value such as 2^40 passes here but is still rejected by CreateTez's 32-bit bound.
    if (length < 0.0 || length > 9007199254740991.0 || (double) (long) length != length)
      ThrowHelper2.ThrowNotAvailable(Engine, StringDecoder2.GetString(1579499281));
  }

  /// <summary>
  /// Receives each iterator item through ProcessItem and finishes the target in OnCompleted,
  /// writing through an ArrayLikeAccessor.
  /// </summary>
  private sealed class ArrayFiller : StreamWorker
  {
    private readonly ScriptValue2 seed;
    private long position;
    private readonly ArrayLikeAccessor builder;
    private readonly IColorMixer mapper;

    public ArrayFiller(Context6 context, ScriptValue2 thisArgument, ArrayObject target, ResolvedSymbol iterator, IColorMixer mapFunction)
      : base(context, iterator, (byte) 2)
    {
      // Starting at -1 makes the first increment produce index 0.
      this.position = -1L;
      this.seed = thisArgument;
      this.builder = ArrayLikeAccessor.Create(target, true);
      this.mapper = mapFunction;
    }

    protected override void ProcessItem(ScriptValue2[] arguments, ScriptValue2 item)
    {
      ++this.position;
      if (this.mapper != null)
      {
        // The caller-supplied argument array carries the item in slot 0 and its index in slot 1 to
        // the mapper.
        arguments[0] = item;
        arguments[1] = (ScriptValue2) this.position;
        item = this.mapper.Mix(this.seed, arguments);
      }
      this.builder.SetItem((ulong) this.position, item);
    }

    protected override void OnCompleted()
    {
      // The length is the last index plus one: three items leave position at 2 and give length 3,
      // and no items give 0.
      this.builder.SetLength((ulong) (this.position + 1L));
    }
  }
}
