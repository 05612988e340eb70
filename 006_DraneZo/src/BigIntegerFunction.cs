/*
 * Builds the constructor function for big integer values. Its constructor creates the
 * BigIntegerPrototypeObject and exposes it as a frozen prototype descriptor, and it registers two
 * static callbacks, AsIntN and AsUintN, that reduce a big integer to a bit width. Calling it
 * converts an argument to a big integer, and Wrap boxes a raw BigIntValues as a BigIntLiteral
 * whose prototype is that wrapper.
 */
using System;
using System.Numerics;

internal sealed class BigIntegerFunction : FunctionBase2
{
  private static readonly InternedText wrapperHandle;
  private BigIntegerPrototypeObject wrapper;

  static BigIntegerFunction() => BigIntegerFunction.wrapperHandle = new InternedText(StringDecoder2.GetString(1579498182));

  public BigIntegerFunction(Context6 context, ContextState engine, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
    : base(context, engine, BigIntegerFunction.wrapperHandle)
  {
    this.Prototype = functionPrototype;
    this.SetWrapper(new BigIntegerPrototypeObject(context, this, objectPrototype));
    this.LengthDescriptor = new ValueDescriptor((ScriptValue2) CachedNumber.One, BindingFlags2.Configurable);
    this.PrototypeDescriptor = new ValueDescriptor((ScriptValue2) this.GetWrapper(), BindingFlags2.Frozen);
  }

  protected override void RegisterSignatures()
  {
    // Both callbacks are registered with arity 2, using descriptors built from three nullable
    // flags.
    ArgumentList properties = new ArgumentList(2, false);
    CallbackFunction stub1 = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1579498197), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.AsIntN), 2, BindingFlags2.Configurable);
    properties[(CachedString) StringDecoder2.GetString(1579498197)] = new ValueDescriptor((ScriptValue2) stub1, new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
    CallbackFunction stub2 = new CallbackFunction(this.GetContext(), StringDecoder2.GetString(1579498216), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.AsUintN), 2, BindingFlags2.Configurable);
    properties[(CachedString) StringDecoder2.GetString(1579498216)] = new ValueDescriptor((ScriptValue2) stub2, new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
    ArgumentList registered = properties;
    this.SetProperties(registered);
  }

  /// <summary>
  /// Reduces the value modulo 2^bits, then moves the upper half to negatives. Example with bits 8
  /// and value 200: 200 is at least 128, so the result is 200 - 256 = -56. With bits 0 the modulus
  /// is 1, and the bits &gt; 0 guard avoids BigInteger.Pow with exponent -1, which throws.
  /// </summary>
  private ScriptValue2 AsIntN(ScriptValue2 self, ScriptValue2[] arguments)
  {
    int bits = (int) Checks.ToIndex(Engine, MfnArrayExtensions.ElementAt(arguments, 0));
    BigInteger num = Checks.Mod(BigNumberHelper.ToBigInt(MfnArrayExtensions.ElementAt(arguments, 1), this.Realm), BigInteger.Pow((BigInteger) 2, bits));
    return !(bits > 0) || num < BigInteger.Pow((BigInteger) 2, bits - 1) ? (ScriptValue2) num : (ScriptValue2) (num - BigInteger.Pow((BigInteger) 2, bits));
  }

  /// <summary>
  /// Only the reduction modulo 2^bits is applied; for example, bits 8 and value 300 give 44.
  /// </summary>
  private ScriptValue2 AsUintN(ScriptValue2 self, ScriptValue2[] arguments)
  {
    int bits = (int) Checks.ToIndex(Engine, MfnArrayExtensions.ElementAt(arguments, 0));
    return (ScriptValue2) Checks.Mod(BigNumberHelper.ToBigInt(MfnArrayExtensions.ElementAt(arguments, 1), this.Realm), BigInteger.Pow((BigInteger) 2, bits));
  }

  /// <summary>
  /// No arguments give zero. Otherwise the first argument is converted to a primitive with a number
  /// hint: numbers go through FromNumber and all other primitives through ToBigInt.
  /// </summary>
  public override ScriptValue2 ReportError(ScriptValue2 thisObject, ScriptValue2[] arguments)
  {
    if (arguments.Length == 0)
      return (ScriptValue2) BigIntValues.Zero;
    ScriptValue2 primitive = Checks.ToPrimitive(MfnArrayExtensions.ElementAt(arguments, 0), JsValueType.Number);
    return BigNumberHelper.IsNumber(primitive) ? (ScriptValue2) this.FromNumber((CachedNumber) primitive) : (ScriptValue2) BigNumberHelper.ToBigInt(primitive, this.Realm);
  }

  /// <summary>
  /// Non-integral numbers such as 1.5 throw; integral values are converted exactly.
  /// </summary>
  private BigIntValues FromNumber(CachedNumber number)
  {
    if (Checks.IsInteger(number.Value))
      return BigIntValues.Create(new BigInteger(number.Value));
    ContextState engine = Engine;
    string message = StringDecoder2.GetString(1579498238) + number?.ToString() + StringDecoder2.GetString(1579498120);
    ThrowHelper2.ThrowNotAvailable(engine, message);
    return (BigIntValues) null;
  }

  private static ArrayObject SelectWrapper(ServiceFactory4 factory) => (ArrayObject) factory.GetVoteService().GetWrapper();

  private static BigIntLiteral CreateLiteral(Context6 context, ContextState engine, BigIntValues value)
  {
    return new BigIntLiteral(context, value);
  }

  internal BigIntegerPrototypeObject GetWrapper() => this.wrapper;

  private void SetWrapper(BigIntegerPrototypeObject prototype) => this.wrapper = prototype;

  /// <summary>
  /// The returned literal's prototype is this function's wrapper.
  /// </summary>
  public BigIntLiteral Wrap(BigIntValues value)
  {
    BigIntLiteral stub = new BigIntLiteral(this.GetContext(), value);
    BigIntegerPrototypeObject prototype = this.GetWrapper();
    stub.Prototype = prototype;
    return stub;
  }
}
