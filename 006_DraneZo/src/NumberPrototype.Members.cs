/*
 * Builds the prototype for big-integer values. It registers a property holding the shared function
 * set, three native methods (radix formatting, locale formatting and value extraction) and a
 * string-tag symbol. The formatting methods unwrap their receiver through GetThisBigInt, which
 * accepts a raw BigIntegerObject or an ObjectValue2 wrapper and raises a type error for anything
 * else.
 */
#pragma warning disable 1591
internal sealed partial class NumberPrototype : BaseSetFunction
{
    internal NumberPrototype(Context var_connection, BigNumberFunctionSet var_functions, FunctionLibrary2 var_library) : base(var_connection, var_connection.GetAgent()) { owner = var_library; numberFunctions = var_functions; }
    protected override void RegisterMembers()
    {
      BindingTable properties = new BindingTable(4, false);

      properties[(PropertyKey)StringTable.Get(618869798)] = new CellValue((Value)numberFunctions, true, false, true);
      properties[(PropertyKey)StringTable.Get(618876662)] = new CellValue((Value)new NativeFunction(GetGlobals(), StringTable.Get(618876662), (thisObj, args) => FormatWithRadix(thisObj, args), 0, BindingMode.Configurable), true, false, true);
      properties[(PropertyKey)StringTable.Get(618876613)] = new CellValue((Value)new NativeFunction(GetGlobals(), StringTable.Get(618876613), (thisObj, args) => ToLocaleString(thisObj, args), 0, BindingMode.Configurable), true, false, true);
      properties[(PropertyKey)StringTable.Get(618876058)] = new CellValue((Value)new NativeFunction(GetGlobals(), StringTable.Get(618876058), (thisObj, args) => ValueOf(thisObj, args), 0, BindingMode.Configurable), true, false, true);

      SetProperties(properties);

      AttributeList symbols = new AttributeList(1);
      symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(620525455), false, false, true);
      SetSymbols(symbols);
    }
    /// <summary>
    /// Both arguments are read but ignored. The number is always formatted with one fixed format
    /// string under the invariant culture.
    /// </summary>
    private Value ToLocaleString(Value thisObj, Value[] args) { ArgumentHelper.At(args, 0); ArgumentHelper.At(args, 1); return (Value)GetThisBigInt(thisObj).Number.ToString(StringTable.Get(619600998), System.Globalization.CultureInfo.InvariantCulture); }
    /// <summary>
    /// A wrapper yields its primitive, an unwrapped BigIntegerObject is returned as it is, and any
    /// other receiver raises a type error.
    /// </summary>
    private Value ValueOf(Value thisObj, Value[] args)
    {
      var wrapper = thisObj as ObjectValue2;
      if (wrapper != null) return wrapper.GetPrimitiveValue();
      if (thisObj is BigIntegerObject) return thisObj;
      Logger3.ThrowTypeError(Agent, null);
      return null;
    }
    private Value FormatWithRadix(Value thisObj, Value[] args)
    {
      // The radix defaults to 10 when absent. Otherwise it is truncated to an integer and cast to
      // int before the range check.
      var bigInt = GetThisBigInt(thisObj); var radixArg = ArgumentHelper.At(args, 0); var radix = Comparer.IsUndefined(radixArg) ? 10 : (int)NumberMath.ToIntegerOrInfinity(radixArg);
      // Only radices 2 through 36 are accepted; anything outside that range raises a range error.
      if (radix < 2 || radix > 36) { Logger3.ThrowRangeError(Agent, StringTable.Get(620525325)); }
      var number = bigInt.Number;
      // Zero returns at once, since the digit loop below would emit nothing for it.
      if (number == System.Numerics.BigInteger.Zero) return StringValue2.Zero;
      // Radix 10 uses BigInteger's own formatting instead of the loop.
      if (radix == 10) return (Value)number.ToString(StringTable.Get(619600998), System.Globalization.CultureInfo.InvariantCulture);
      var builder = new StringBuilderWrapper(new CharBuffer<char>(new char[64]));
      // Digits are produced from the magnitude, and the sign is kept separately.
      var negative = number < 0L; if (negative) number = -number;
      // Digits come out least significant first, each taken by index from a StringTable string.
      // For 255 in radix 16, the remainders are 15 and then 15, and then the quotient reaches 0.
      for (; number > 0L; number = number / radix) { var digit = (int)(number % radix); builder.Append(StringTable.Get(620524770)[digit]); }
      // The sign is appended after the digits so that the reversal below moves it to the front.
      if (negative) builder.Append('-');
      builder.Reverse(); return (Value)builder.ToString();
    }
    /// <summary>
    /// Raw BigIntegerObject values take precedence; wrappers are unwrapped, and anything else
    /// raises a type error.
    /// </summary>
    private BigIntegerObject GetThisBigInt(Value value)
    {
      var bigInt = value as BigIntegerObject;
      if (bigInt != null) return bigInt;
      var wrapper = value as ObjectValue2;
      if (wrapper != null) return wrapper.GetPrimitiveValue();
      Logger3.ThrowTypeError(Agent, null);
      return null;
    }
}
