/*
 * Builds a constructor function whose prototype is a SizePrototypeObject. It registers one static
 * callback, IsSupported, and a Builtin09 entry that returns its receiver. Evaluate accepts only
 * construction with a new target, converts a length and an optional offset, and hands them with
 * the target to CreateBuffer.
 */
using System;

internal sealed partial class SizeFunction : FunctionBase2
{
  private static readonly InternedText NameHandle;
  private SizePrototypeObject innerNode;

  static SizeFunction() => SizeFunction.NameHandle = new InternedText(StringDecoder2.GetString(1580459888));

  internal SizeFunction(Context6 context, ContextState engine, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
    : base(context, engine, SizeFunction.NameHandle)
  {
    this.Prototype = functionPrototype;
    this.SetInner(new SizePrototypeObject(context, this, objectPrototype));
    this.LengthDescriptor = new ValueDescriptor((ScriptValue2) 1, BindingFlags2.Configurable);
    this.PrototypeDescriptor = new ValueDescriptor((ScriptValue2) this.GetInner(), BindingFlags2.Frozen);
  }

  private SizePrototypeObject GetInner() => this.innerNode;

  private void SetInner(SizePrototypeObject prototype) => this.innerNode = prototype;

  protected override void RegisterSignatures()
  {
    ArgumentList properties = new ArgumentList(1, false);
    CallbackFunction stub = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1579497939), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(SizeFunction.IsSupported), 1, BindingFlags2.Configurable);
    properties[(CachedString) StringDecoder2.GetString(1579497939)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2) stub, BindingFlags2.WritableConfigurable));
    ArgumentList registered = properties;
    this.SetProperties(registered);
    ExportTable symbols = new ExportTable(1);
    CallbackFunction stub1 = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1579498648), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(SizeFunction.ReturnSelf), 0, BindingFlags2.Configurable);
    symbols[NameRegistry3.Builtin09] = new LinkedShape((ScriptValue2) stub1, ScriptValue2.Undefined, BindingFlags2.Configurable);
    this.SetSymbols(symbols);
  }

  /// <summary>
  /// Returns true only for PackedRecord4 or LongArray values and false for everything else.
  /// </summary>
  private static ScriptValue2 IsSupported(ScriptValue2 self, ScriptValue2[] arguments)
  {
    ScriptValue2 value = MfnArrayExtensions.ElementAt(arguments, 0);
    return (ScriptValue2) (value is PackedRecord4 || value is LongArray);
  }

  private static ScriptValue2 ReturnSelf(ScriptValue2 self, ScriptValue2[] arguments) => self;

  public override ArrayObject Evaluate(ScriptValue2[] arguments, ScriptValue2 newTarget)
  {
    // An undefined new target, as in a plain call, throws, so this function works only when
    // constructed.
    if (BigNumberHelper.IsUndefined(newTarget))
      ThrowHelper2.ThrowNotAllowed(Engine, (string) null);
    ScriptValue2 lengthArgument = MfnArrayExtensions.ElementAt(arguments, 0);
    ScriptValue2 offsetArgument = MfnArrayExtensions.ElementAt(arguments, 1);
    // The length goes through ToIndex, while the offset is converted separately and may have no
    // value.
    uint length = Checks.ToIndex(Engine, lengthArgument);
    uint? offset = BigNumberHelper.ToNullableUInt(offsetArgument);
    return (ArrayObject) this.CreateBuffer(newTarget, length, offset);
  }

  /// <summary>
  /// Only the tuple's first item is used, as the length of the new ByteBuffer4; the engine
  /// parameter is not used.
  /// </summary>
  private static ByteBuffer4 CreateBufferFromTuple(Context6 context, ContextState engine, Tuple<uint?> arguments)
  {
    uint? length = arguments.Item1;
    return new ByteBuffer4(context, length);
  }

  private static ArrayObject SelectInner(ServiceFactory4 factory) => (ArrayObject) factory.GetSettingsService().GetInner();
}
