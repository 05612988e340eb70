/*
 * Groups several unrelated internal types: a counter holder, a record list, handler defaults,
 * character lookup tables, type descriptors for font size, enumeration and element values, and
 * three serialization surrogates. CounterState takes most of its behaviour from a codec object
 * returned by Runtime2, passing it a stream, a key string and its arguments. Only TakeAmount,
 * TakeCount and InitializeFields do work of their own here. The type descriptors keep static
 * keyword maps that are filled once in their static constructors and then only read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;

#nullable disable
/// <summary>
/// Holds decimal amounts and several long and int counter boxes, each guarded by its own lock
/// object. Most members pass their arguments, with `this` first, to the codec's heuv, which returns
/// a value, or hequ, whose result is dropped.
/// </summary>
internal sealed class CounterState : ObjectBase
{
  private static readonly ObjectBase sharedInstance;
  /// <summary>
  /// Only slot 0 is used in this file, by TakeAmount, under amountLock.
  /// </summary>
  private decimal[] amounts;
  /// <summary>
  /// Slot 0 of the array from abyb() is read and cleared by TakeCount under countLock.
  /// </summary>
  private CounterBox<long> counts;
  private readonly object countLock;
  private readonly object amountLock;
  private CounterBox<long> pendingCounts;
  private readonly object pendingLock;
  private static readonly decimal percentScale = 100M;
  private CounterBox<long> firstCounts;
  private CounterBox<long> secondCounts;
  private CounterBox<int> intCounts;
  private object firstState;
  private object secondState;
  private CounterBox<long> thirdCounts;
  private object thirdState;
  private CounterBox<long> fourthCounts;
  private object fourthState;

  /// <summary>
  /// InitializeFields has to run before Initialize, because Initialize receives `this` and may rely
  /// on the amounts, counts and lock fields already being set.
  /// </summary>
  private CounterState()
  {
    // The three readonly lock fields can be passed by ref only from a constructor, which is why
    // this call is made here and not from another method.
    CounterState.InitializeFields(ref this.amounts, ref this.counts, ref this.countLock, ref this.amountLock, ref this.pendingCounts, ref this.pendingLock);
    this.Initialize();
  }

  /// <summary>
  /// Runs once, before the type is first used, and hands an empty argument list to the codec.
  /// </summary>
  static CounterState() => Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "aO\\hge^W49", null);

  /// <summary>
  /// Static, so no instance is passed: the argument array is null.
  /// </summary>
  public static ObjectBase CreateSerializer()
  {
    return (ObjectBase) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "Nn2\\-e^W49", null);
  }

  /// <summary>
  /// Each getter and setter below differs only in its key string; a getter passes `this`, a setter
  /// passes `this` followed by the new value.
  /// </summary>
  public long[] GetFirstCounts()
  {
    return (long[]) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "2qHI+e^W49", new object[] { this });
  }

  private void SetFirstCounts(long[] value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), ":\"IeAe^W47", new object[] { this, value });
  }

  public long[] GetSecondCounts()
  {
    return (long[]) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "JC`2te^W4:", new object[] { this });
  }

  private void SetSecondCounts(long[] value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), ".+Zkqe^W47", new object[] { this, value });
  }

  public int[] GetIntCounts()
  {
    return (int[]) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), ",hCGme^W3:", new object[] { this });
  }

  private void SetIntCounts(int[] value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "Vq0>Fe^W3;", new object[] { this, value });
  }

  public object GetFirstState()
  {
    return Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "-e?bpe^W3;", new object[] { this });
  }

  private void SetFirstState(object value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "T%;B=e^W39", new object[] { this, value });
  }

  public object GetSecondState()
  {
    return Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "Lt:&'e^W38", new object[] { this });
  }

  private void SetSecondState(object value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "8_2A=e^W39", new object[] { this, value });
  }

  public long[] GetThirdCounts()
  {
    return (long[]) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "D:[1ae^W4:", new object[] { this });
  }

  private void SetThirdCounts(long[] value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "LXsr&e^W48", new object[] { this, value });
  }

  public object GetThirdState()
  {
    return Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "D:[1ae^W38", new object[] { this });
  }

  private void SetThirdState(object value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "0\\4_$e^W39", new object[] { this, value });
  }

  public long[] GetFourthCounts()
  {
    return (long[]) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "o%):<e^W47", new object[] { this });
  }

  private void SetFourthCounts(long[] value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "@b0#Ve^W48", new object[] { this, value });
  }

  public object GetFourthState()
  {
    return Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "`n&Vee^W39", new object[] { this });
  }

  private void SetFourthState(object value)
  {
    Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "o@DC=e^W36", new object[] { this, value });
  }

  /// <summary>
  /// The codec's result is unboxed to long, so anything other than a boxed long throws
  /// InvalidCastException.
  /// </summary>
  private long GetTotal() => (long) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "5h=E4e^W36", new object[] { this });

  private void SetTotal(long value) => Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "MUp8)e^W37", new object[] { this, value });

  public void AddAmount(decimal value) => Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "MUp8)e^W34", new object[] { this, value });

  public void AddCount(long value) => Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "a4A_fe^W34", new object[] { this, value });

  /// <summary>
  /// The flag is sent as a third argument after the value.
  /// </summary>
  public void AddCount(long value, bool flag) => Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "g\"+X#e^W35", new object[] { this, value, flag });

  public void AddAmount(decimal value, bool flag) => Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "N7QJ+e^W3C", new object[] { this, value, flag });

  /// <summary>
  /// Reads and clears the stored amount in one step, so two callers never get the same sum.
  /// Example: amounts[0] holds 12.5, the first call returns 12.5, the next returns 0 until more is
  /// added.
  /// </summary>
  public decimal TakeAmount()
  {
    decimal amount = 0M;
    object amountLock = this.amountLock;
    bool lockTaken = false;
    try
    {
      // The lockTaken flag makes sure the finally block releases only a lock that was actually
      // taken, even if Enter fails partway.
      Monitor.Enter(amountLock, ref lockTaken);
      amount = this.amounts[0];
      this.amounts[0] = 0M;
    }
    finally
    {
      if (lockTaken)
        Monitor.Exit(amountLock);
    }
    return amount;
  }

  /// <summary>
  /// Works like TakeAmount, but on slot 0 of the count array and with the C# lock statement in
  /// place of the explicit Monitor calls.
  /// </summary>
  public long TakeCount()
  {
    long num = 0;
    lock (this.countLock)
    {
      num = this.counts.abyb()[0];
      this.counts.abyb()[0] = 0L;
    }
    return num;
  }

  /// <summary>
  /// Packs the six fields into an array by position (0 amounts, 1 counts, 2 countLock, 3
  /// amountLock, 4 pendingCounts, 5 pendingLock) so the codec can replace them in place.
  /// </summary>
  private static void InitializeFields(
    ref decimal[] amounts,
    ref CounterBox<long> counts,
    ref object countLock,
    ref object amountLock,
    ref CounterBox<long> pendingCounts,
    ref object pendingLock)
  {
    object[] objArray = new object[6]
    {
      amounts,
      counts,
      countLock,
      amountLock,
      pendingCounts,
      pendingLock
    };
    BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
    Stream stream = Runtime2.bpzx();
    try
    {
      codec.hequ(stream, "K%AE!e^W4=", objArray);
    }
    finally
    {
      // The copy-back sits in finally, so whatever the codec left in the array still reaches the
      // fields when the call throws; the casts fail if a slot holds the wrong type.
      amounts = (decimal[]) objArray[0];
      counts = (CounterBox<long>) objArray[1];
      countLock = objArray[2];
      amountLock = objArray[3];
      pendingCounts = (CounterBox<long>) objArray[4];
      pendingLock = objArray[5];
    }
  }

  /// <summary>
  /// Called by the constructor after the fields are filled, with only `this` as argument.
  /// </summary>
  private void Initialize() => Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "C=^k^e^W4>", new object[] { this });
}

internal sealed class RecordList : List<Record>
{
    /// <summary>
    /// Returns the element at Count - 1; an empty list gives index -1, and List&lt;T&gt; throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal Record LastRecord()
    {
        return this[Count - 1];
    }
}

internal class HandlerDefaults : HandlerBase
{
    /// <summary>
    /// Both defaults are subclass instances that are created once and shared by all callers.
    /// </summary>
    public static readonly HandlerDefaults FirstDefault = new FirstHandler();

    public static readonly HandlerDefaults SecondDefault = new SecondHandler();

    /// <summary>
    /// Exactly two names, in the order given by the two StringTable lookups.
    /// </summary>
    protected static readonly string[] DefaultNames = new string[2] { StringTable.aeqn(-567399082), StringTable.aeqn(-567399079) };
}

internal sealed class CharTables
{
    private static byte[][] fontCodes;

    private static byte[][] charCodes;

    private static string[] namesA;

    private static string[] namesB;

    /// <summary>
    /// Codes are 1-based: c = 1 gives namesA[0], and c = namesA.Length gives the last entry. Zero
    /// or any larger code gives null and does not throw.
    /// </summary>
    public static string GetNameA(byte c)
    {
        if (c <= 0 || c > namesA.Length)
        {
            return null;
        }

        return namesA[c - 1];
    }

    public static string GetNameB(byte c)
    {
        if (c <= 0 || c > namesB.Length)
        {
            return null;
        }

        return namesB[c - 1];
    }

    /// <summary>
    /// Splits the char into a row of 128 and a column. Example: char 200 reads charCodes[1][72].
    /// There is no range check, so a row missing from the table throws IndexOutOfRangeException.
    /// </summary>
    public static byte GetCharCode(char c)
    {
        return charCodes[c / 128][c % 128];
    }

    /// <summary>
    /// Both arguments are 1-based, so GetRowByte(1, 1) reads fontCodes[0][0].
    /// </summary>
    public static byte GetRowByte(int fontIdx, int c)
    {
        return fontCodes[fontIdx - 1][c - 1];
    }
}

internal sealed class NumericTypeInfo : NumericBase
{
  /// <summary>
  /// Maps keywords to font sizes; it is filled once in the static constructor and then only read.
  /// </summary>
  private static TypeMap<CssValueOperand> keywordSizes;

  static NumericTypeInfo()
  {
    NumericTypeInfo.keywordSizes = new TypeMap<CssValueOperand>();
    // Eight entries have fixed sizes in ascending order (9, 10, 13, 16, 18, 24, 32, 48), each
    // built with the same second argument 5; the last two map to shared Types.vui values.
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566550535), SizedType.ddfx(9f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566551032), SizedType.ddfx(10f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566551002), SizedType.ddfx(13f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566578135), SizedType.ddfx(16f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566550998), SizedType.ddfx(18f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566550969), SizedType.ddfx(24f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566550946), SizedType.ddfx(32f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566353022), SizedType.ddfx(48f, 5));
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566550922), Types.vui.fopb);
    NumericTypeInfo.keywordSizes.djsv(StringTable.aeqn(-566550917), Types.vui.fopc);
  }

  public override string GetTypeName() => StringTable.aeqn(-566623289);

  public override PropertyName GetTypeCode() => PropertyName.FontSize;

  public override bool IsNumeric() => true;

  /// <summary>
  /// Uses the same key as the 16f entry, so the default is that entry's value.
  /// </summary>
  public override CssValueOperand GetDefaultType() => NumericTypeInfo.keywordSizes.djsw(StringTable.aeqn(-566578135));

  public override TypeMap<CssValueOperand> GetTypeMap() => NumericTypeInfo.keywordSizes;

  public override CssValueOperand ResolveNumericType(Context context, Member member, Argument argument, StyleDeclaration declaration, CssValueOperand value, int index)
  {
    // The base result is kept unless the declared property at this index passes ddfh().
    CssValueOperand result = base.ResolveNumericType(context, member, argument, declaration, value, index);
    if (declaration != null)
    {
      Attribute2 property = declaration.FindProperty(index);
      if (property != null && property.ddfh())
      {
        // The cast assumes the result is a CssBoxSide and throws InvalidCastException otherwise;
        // primitive types 2, 3 and 4 are replaced with Types.vui.fomo, and every other type is
        // returned unchanged.
        CssBoxSide side = (CssBoxSide) result;
        if (side.PrimitiveType == 2 || side.PrimitiveType == 3 || side.PrimitiveType == 4)
          return Types.vui.fomo;
      }
    }
    return result;
  }

  public override CssValueOperand ValidateNumericType(IValueNode node, Member member)
  {
    CssValueOperand value = base.ValidateNumericType(node, member);
    // A base result equal to Types.vui.foon is replaced with the default keyword size.
    if (value == Types.vui.foon)
      return this.GetDefaultType();
    CssValueBase numeric = value as CssValueBase;
    // Only Ordinal and SizedType values are range-checked: -2 throws the error built from the
    // value's CSS text, while 0 and any positive value pass.
    if (numeric != null && (numeric is Ordinal || numeric is SizedType) && numeric.GetFloat(numeric.PrimitiveType) < 0f)
      throw Errors.ahaq(numeric.CSSText);
    return value;
  }
}

internal sealed class EnumerationTypeInfo : EnumBase
{
  private static readonly TypeMap<CssValueOperand> keywordValues;

  /// <summary>
  /// Five keywords; the fifth value, fons, is also what GetDefaultType returns.
  /// </summary>
  static EnumerationTypeInfo()
  {
    EnumerationTypeInfo.keywordValues = new TypeMap<CssValueOperand>();
    EnumerationTypeInfo.keywordValues.djsv(StringTable.aeqn(-566350199), Types.vui.fpav);
    EnumerationTypeInfo.keywordValues.djsv(StringTable.aeqn(-566350182), Types.vui.fpaw);
    EnumerationTypeInfo.keywordValues.djsv(StringTable.aeqn(-566612805), Types.vui.fona);
    EnumerationTypeInfo.keywordValues.djsv(StringTable.aeqn(-566593733), Types.vui.fonn);
    EnumerationTypeInfo.keywordValues.djsv(StringTable.aeqn(-566353711), Types.vui.fons);
  }

  public override string GetTypeName() => StringTable.aeqn(-566318670);

  public override PropertyName GetTypeCode() => PropertyName.Enumeration;

  public override bool IsNumeric() => false;

  public override CssValueOperand GetDefaultType() => Types.vui.fons;

  public override TypeMap<CssValueOperand> GetTypeMap() => EnumerationTypeInfo.keywordValues;
}

/// <summary>
/// Overrides no GetTypeMap, so it keeps whatever keyword map the base class supplies.
/// </summary>
internal sealed class ElementTypeInfo : ElementBase
{
  public override string GetTypeName() => StringTable.aeqn(-566613338);

  public override PropertyName GetTypeCode() => PropertyName.Element;

  public override bool IsNumeric() => false;

  public override CssValueOperand GetDefaultType() => Types.vui.folq;
}

[Serializable]
internal sealed class SerializableTypeInfo : SerializationBase
{
  private bool initialized = false;

  /// <summary>
  /// Registers IntegerType as the only entry in erpj. The flag is set afterwards, so a repeated
  /// check on the same instance returns early.
  /// </summary>
  public SerializableTypeInfo()
  {
    if (this.initialized)
      return;
    this.RegisterTypes();
    this.initialized = true;
  }

  /// <summary>
  /// Used when the object is deserialized; RegisterTypes is not called, so erpj keeps whatever
  /// value the base class gives it.
  /// </summary>
  public SerializableTypeInfo(SerializationInfo info, StreamingContext context)
  {
  }

  public override string GetSurrogateName() => StringTable.aeqn(-566386431);

  private void RegisterTypes()
  {
    this.erpj = new Type[1]{ typeof (IntegerType) };
  }

  /// <summary>
  /// Reads the IntegerType value from info, converts its member through Converter.cknh and writes
  /// the result to the object info returns; it always reports success.
  /// </summary>
  public override bool WriteObjectData(Info2 info)
  {
    IntegerType value = info.__n1f3ad29f4b8aaa19f5af1001();
    info.__n4329868fe9950e845449a796().__n104d939b8049023192878448(Converter.cknh(value.__naac08bd038224dd635d0b140()));
    return true;
  }
}

[Serializable]
internal sealed class ReferenceSerializer : SurrogateBase
{
  public override string GetSurrogateName() => StringTable.aeqn(-566390064);

  /// <summary>
  /// Writes three values in a fixed order: two members of bmnn looked up by key, then bmnn itself.
  /// The last cast throws InvalidCastException if bmnn is not a Serializers.
  /// </summary>
  public override bool WriteReference(Info2 info)
  {
    info.__nc9c6e8b87a418ddaf2d4b174(this.bmnn.__n19ede615a65ed7e5f46a841b(StringTable.aeqn(-566390036)));
    info.__nc9c6e8b87a418ddaf2d4b174(this.bmnn.__n19ede615a65ed7e5f46a841b(StringTable.aeqn(-566274414)));
    info.__nc9c6e8b87a418ddaf2d4b174((Serializers) this.bmnn);
    return true;
  }
}

[Serializable]
internal sealed class NullableSerializer : NullBase
{
  public override string GetSurrogateName() => StringTable.aeqn(-566566224);

  /// <summary>
  /// Writes a fresh NullMarker only when the looked-up value is null; it returns true whether or
  /// not anything was written.
  /// </summary>
  public override bool WriteNullMarker(Info2 info)
  {
    if (info.__n43cc9c7c123cc9f5a564d99d().__ne3301e31c075f379997c77e0() == null)
      Serializers.dfrn(info, new NullMarker());
    return true;
  }
}
