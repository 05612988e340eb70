/*
 * Holds several unrelated internal runtime types. Registration classes fill binding tables,
 * attribute lists or named field lists for a base class to consume. Evaluator nodes build a host
 * object in their constructor and wrap it in endBuffer. FormulaEvaluator reads named entries from
 * an options object, converts each one by kind, checks it against an allowed list, and copies the
 * results into a HostBrush. PropertyMap walks key paths through nested maps. EmbeddedFile keeps a
 * file path and a Bitmap2, validates both, and copies them when cloned.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.IO.Compression;
using System.IO.MemoryMappedFiles;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
#nullable disable
internal sealed partial class CommandRegistration : BaseSetFunction
{
  /// <summary>
  /// Stores the library as owner and keeps the host in grfj, which RegisterOptions later publishes
  /// as the first table entry.
  /// </summary>
  internal CommandRegistration(Context context, ExecutionAgent agent, ElementHost host, FunctionLibrary2 library)
    : base(context, agent)
  {
    this.owner = (object) library;
    this.grfj = host;
  }

  protected override void RegisterOptions()
  {
    // The table is created with capacity 5 but receives two entries, and is handed to hkxx. The
    // one-entry attribute list then goes to hkxy.
    BindingTable table = new BindingTable(5, false);
    table[(PropertyKey) StringTable.foup(618869798)] = (Value) new CellValue((Value) this.grfj, (BindingMode) 22);
    // Exposes GetHolderValue as a native function. Calls through it reach GetHolderValue with the
    // receiver as thisValue.
    table[(PropertyKey) StringTable.foup(620514976)] = (Value) new CellValue((Value) new NativeFunction(this.hkxo(), StringTable.foup(620514976), new Func<Value, Value[], Value>(this.GetHolderValue), 0, (BindingMode) 16), (BindingMode) 20);
    this.hkxx(table);
    AttributeList attributes = new AttributeList(1);
    attributes[AttributeKeys.edcw] = (Value) new CellValue((Value) StringTable.foup(620525619), new bool?(false), new bool?(false), new bool?(true));
    this.hkxy(attributes);
  }

  /// <summary>
  /// Only a receiver of type abho yields a value, read via gxve. Any other receiver, including
  /// null, is reported through Logger3.ecmp and gets null back.
  /// </summary>
  private Value GetHolderValue(Value thisValue, Value[] arguments)
  {
    abho holder = thisValue as abho;
    if ((Value) holder != (Value) null)
      return holder.gxve();
    Logger3.ecmp(gpqv, StringTable.foup(620515004));
    return (Value) null;
  }
}
internal sealed partial class ColumnRegistry : BaseFieldMapping
{
  /// <summary>
  /// Fixes the Type returned by ValueType once, when the class is first used.
  /// </summary>
  static ColumnRegistry() => ColumnRegistry.grzf = typeof (yhd);

  /// <summary>
  /// Registers four named fields, each with binding kind 3, in the order listed.
  /// </summary>
  public override void RegisterColumns()
  {
    this.fplc(StringTable.foup(618905954), (BindingKind) 3);
    this.fplc(StringTable.foup(619123925), (BindingKind) 3);
    this.fplc(StringTable.foup(619431210), (BindingKind) 3);
    this.fplc(StringTable.foup(618910524), (BindingKind) 3);
  }

  [SpecialName]
  public override Type ValueType() => ColumnRegistry.grzf;

  [SpecialName]
  protected override Type ElementType() => ObjectPrototype2.ObjectType;
}
internal sealed partial class FormulaEvaluator : BaseNode
{
  /// <summary>
  /// SetHost must run before endBuffer is built, because endBuffer wraps the value GetHost returns.
  /// Swapping the two steps would wrap null.
  /// </summary>
  public FormulaEvaluator(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library)
    : base(context, agent, FormulaEvaluator.grzg)
  {
    this.owner = (object) functions;
    this.SetHost(new CacheSettingsBinder(context, agent, (Frame) this, library));
    this.startBuffer = (Value) new CellValue((Value) ValueFactory.erfb, (BindingMode) 16);
    this.endBuffer = (Value) new CellValue((Value) this.GetHost(), (BindingMode) 42);
  }

  static FormulaEvaluator()
  {
    FormulaEvaluator.grzg = new StringValue2(StringTable.foup(619064395));
    // The set uses ordinal comparison, so IsKnownUnit matches only exact, case-sensitive strings.
    // If any two entries come out equal, the set keeps one.
    FormulaEvaluator.grzl = new HashSet<string>((IEnumerable<string>) new string[]
    {
      StringTable.foup(620521112),
      StringTable.foup(620521107),
      StringTable.foup(618867781),
      StringTable.foup(620521069),
      StringTable.foup(620521083),
      StringTable.foup(619690309),
      StringTable.foup(619501064),
      StringTable.foup(619464893),
      StringTable.foup(620521036),
      StringTable.foup(620521054),
      StringTable.foup(620521001),
      StringTable.foup(620520998),
      StringTable.foup(620521012),
      StringTable.foup(620520963),
      StringTable.foup(620520990),
      StringTable.foup(620521452),
      StringTable.foup(618795611),
      StringTable.foup(620521447),
      StringTable.foup(620521461),
      StringTable.foup(620521412),
      StringTable.foup(620521427),
      StringTable.foup(620521379),
      StringTable.foup(620521407),
      StringTable.foup(620521357),
      StringTable.foup(619431674),
      StringTable.foup(620521372),
      StringTable.foup(620521326),
      StringTable.foup(620521337),
      StringTable.foup(620521281),
      StringTable.foup(620521298),
      StringTable.foup(620521251),
      StringTable.foup(619487863),
      StringTable.foup(619397982),
      StringTable.foup(620521269),
      StringTable.foup(620521222),
      StringTable.foup(619506788),
      StringTable.foup(620521234),
      StringTable.foup(619235045),
      StringTable.foup(619488179),
      StringTable.foup(620520673),
      StringTable.foup(620520701),
      StringTable.foup(620520651),
      StringTable.foup(619397930),
      StringTable.foup(620520666),
      StringTable.foup(620751783)
    }, (IEqualityComparer<string>) StringComparer.Ordinal);
  }

  internal CacheSettingsBinder GetHost()
  {
    return this.grzh;
  }

  private void SetHost(CacheSettingsBinder host) => this.grzh = host;

  internal object GetSession()
  {
    return this.grzi;
  }

  private void SetSession(object session) => this.grzi = session;

  internal object GetCache()
  {
    return this.grzj;
  }

  private void SetCache(object cache) => this.grzj = cache;

  internal object GetLog()
  {
    return this.grzk;
  }

  private void SetLog(object log) => this.grzk = log;

  /// <summary>
  /// Session, cache and log stay null until this runs. After it runs they are fresh placeholder
  /// objects, and ResolveOptions passes them along unchanged.
  /// </summary>
  protected override void InitializeState()
  {
    this.SetSession(new object());
    this.SetCache(new object());
    this.SetLog(new object());
  }

  private static HostBrush CreateBrush(Context context, ExecutionAgent agent, object state)
  {
    return new HostBrush(context);
  }

  private static dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetHostOf(Frame frame)
  {
    return (dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd) frame.dwlw().GetHost();
  }

  /// <summary>
  /// Resolves options in a fixed order: the raw options are coerced first, two request entries
  /// follow, then locale data. ApplyUnitOptions must run before the style is read from options,
  /// because it is the step that writes that style.
  /// </summary>
  private HostBrush ResolveOptions(HostBrush options, Value locales, Value inputOptions)
  {
    PageSlot slot = this.ResolveLocale(locales);
    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd source = this.CoerceOptions(inputOptions);
    HostBrush request = new HostBrush(this.Globals);
    // Every GetOption call here uses kind 2. If the option is missing, the listed default is
    // returned; if it is present, the converted value is checked against the allowed list.
    Value option1 = this.GetOption<Value>(source, StringTable.foup(620520661), (FormulaEvaluator.aaeu) 2, new Value[2]
    {
      (Value) StringTable.foup(620520633),
      (Value) StringTable.foup(620520630)
    }, (Value) StringTable.foup(620520630));
    request[(Value) StringTable.foup(620520661)] = option1;
    Value option2 = this.GetOption<Value>(source, StringTable.foup(620520581), (FormulaEvaluator.aaeu) 2, Array.Empty<Value>(), Value.fxtt);
    Comparer.cswi(option2);
    request[(Value) StringTable.foup(619488530)] = option2;
    object session = this.GetSession();
    // The cache and log come from the frame reached through Globals, not from this instance. The
    // session, by contrast, is this instance's own.
    HostBrush resolved = this.ResolveLocaleData(this.Globals.bdxq().bppq().dwlw().GetCache(), slot, request, this.Globals.bdxq().bppq().dwlw().GetLog(), session);
    options[(Value) StringTable.foup(620525874)] = resolved[(Value) StringTable.foup(618912829)];
    options[(Value) StringTable.foup(620520555)] = resolved[(Value) StringTable.foup(620520572)];
    options[(Value) StringTable.foup(620520525)] = resolved[(Value) StringTable.foup(619488530)];
    this.ApplyUnitOptions(options, source);
    // Reads the style that ApplyUnitOptions stored moments earlier.
    Value style = options[(Value) StringTable.foup(619620069)];
    int minimumDigits;
    int maximumDigits;
    // Picks the digit bounds. For the currency-keyed style, both bounds come from
    // GetCurrencyDigits, which returns 2 for any input, so min = max = 2. For the style that
    // shares its string with one of the unit names, the bounds are 0 and 0. Every other style gets
    // 0 and 3.
    if (style == (Value) StringTable.foup(619506548))
      maximumDigits = minimumDigits = FormulaEvaluator.GetCurrencyDigits(options[(Value) StringTable.foup(620520531)]);
    else
    {
      minimumDigits = 0;
      maximumDigits = style == (Value) StringTable.foup(619506788) ? 0 : 3;
    }
    Value option3 = this.GetOption<Value>(source, StringTable.foup(620520482), (FormulaEvaluator.aaeu) 2, new Value[4]
    {
      (Value) StringTable.foup(620520497),
      (Value) StringTable.foup(620520448),
      (Value) StringTable.foup(620520465),
      (Value) StringTable.foup(619366888)
    }, (Value) StringTable.foup(620520497));
    options[(Value) StringTable.foup(619367781)] = option3;
    FormulaEvaluator.ApplyDigitOptions(options, source, minimumDigits, maximumDigits, option3.ToString());
    // The option is read and validated even when it will not be stored. A bad value is therefore
    // reported no matter which mode option3 selected.
    Value option4 = this.GetOption<Value>(source, StringTable.foup(620520931), (FormulaEvaluator.aaeu) 2, new Value[2]
    {
      (Value) StringTable.foup(618906171),
      (Value) StringTable.foup(619250942)
    }, (Value) StringTable.foup(618906171));
    // Stores option4 only when option3 equals the last of its four allowed values.
    if (option3 == (Value) StringTable.foup(619366888))
      options[(Value) StringTable.foup(620520904)] = option4;
    // Converted with kind 0, and no allowed list, so any value passes.
    Value option5 = this.GetOption<Value>(source, StringTable.foup(620520925), (FormulaEvaluator.aaeu) 0, Array.Empty<Value>(), BoolResults.bolv);
    options[(Value) StringTable.foup(620520879)] = option5;
    Value option6 = this.GetOption<Value>(source, StringTable.foup(620520881), (FormulaEvaluator.aaeu) 2, new Value[4]
    {
      (Value) StringTable.foup(619624683),
      (Value) StringTable.foup(619601501),
      (Value) StringTable.foup(619607825),
      (Value) StringTable.foup(620520835)
    }, (Value) StringTable.foup(619624683));
    options[(Value) StringTable.foup(620520852)] = option6;
    return options;
  }

  private HostBrush ResolveLocaleData(object cache, PageSlot slot, HostBrush request, object log, object session)
  {
    return new HostBrush(this.Globals);
  }

  private static void ApplyDigitOptions(
    HostBrush options,
    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd source,
    int minimumDigits,
    int maximumDigits,
    string mode)
  {
  }

  private static int GetCurrencyDigits(Value currency) => 2;

  /// <summary>
  /// Writes the style into options first. The currency and unit entries are added only when the
  /// style names them.
  /// </summary>
  private void ApplyUnitOptions(HostBrush options, Value source)
  {
    Value style = this.GetOption<Value>(source, StringTable.foup(619634516), (FormulaEvaluator.aaeu) 2, new Value[4]
    {
      (Value) StringTable.foup(619374140),
      (Value) StringTable.foup(619506788),
      (Value) StringTable.foup(619506548),
      (Value) StringTable.foup(620520806)
    }, (Value) StringTable.foup(619374140));
    options[(Value) StringTable.foup(619620069)] = style;
    // The currency option's key is the same string as the currency style value.
    Value currency = this.GetOption<Value>(source, StringTable.foup(619506548), (FormulaEvaluator.aaeu) 2, Array.Empty<Value>(), Value.fxtt);
    // A missing currency is reported only when the style requires one. A present currency must
    // pass IsWellFormedCurrencyCode whatever the style is.
    if (Comparer.cswi(currency))
    {
      if (style == (Value) StringTable.foup(619506548))
        Logger3.ecmp(hmmo, StringTable.foup(620520817));
    }
    else if (!FormulaEvaluator.IsWellFormedCurrencyCode(currency))
      Logger3.ecmq(hmmo, StringTable.foup(620520743));
    // Both display options are read and checked even when the style later discards them.
    Value currencyDisplay = this.GetOption<Value>(source, StringTable.foup(620520707), (FormulaEvaluator.aaeu) 2, new Value[4]
    {
      (Value) StringTable.foup(619606595),
      (Value) StringTable.foup(619600364),
      (Value) StringTable.foup(620520169),
      (Value) StringTable.foup(619631852)
    }, (Value) StringTable.foup(619600364));
    Value currencySign = this.GetOption<Value>(source, StringTable.foup(620520188), (FormulaEvaluator.aaeu) 2, new Value[2]
    {
      (Value) StringTable.foup(620520497),
      (Value) StringTable.foup(620520143)
    }, (Value) StringTable.foup(620520497));
    Value unit = this.GetOption<Value>(source, StringTable.foup(620520806), (FormulaEvaluator.aaeu) 2, Array.Empty<Value>(), Value.fxtt);
    // Mirrors the currency checks: a missing unit is reported only under the unit style, and a
    // present unit must pass IsWellFormedUnit.
    if (Comparer.cswi(unit))
    {
      if (style == (Value) StringTable.foup(620520806))
        Logger3.ecmp(hmmo, StringTable.foup(620520144));
    }
    else if (!FormulaEvaluator.IsWellFormedUnit(unit))
      Logger3.ecmq(hmmo, StringTable.foup(620520078));
    Value unitDisplay = this.GetOption<Value>(source, StringTable.foup(620520081), (FormulaEvaluator.aaeu) 2, new Value[3]
    {
      (Value) StringTable.foup(618906171),
      (Value) StringTable.foup(620520035),
      (Value) StringTable.foup(619250942)
    }, (Value) StringTable.foup(618906171));
    if (style == (Value) StringTable.foup(619506548))
    {
      // The currency is upper-cased with the invariant culture, so "eur" and "EUR" are stored
      // alike.
      options[(Value) StringTable.foup(620520531)] = (Value) currency.ToString().ToUpperInvariant();
      options[(Value) StringTable.foup(620520048)] = currencyDisplay;
      options[(Value) StringTable.foup(620520006)] = currencySign;
    }
    // For every style other than the unit one, the method ends here and no unit entries are
    // written.
    if (style != (Value) StringTable.foup(620520806))
      return;
    options[(Value) StringTable.foup(620519977)] = unit;
    options[(Value) StringTable.foup(620519972)] = unitDisplay;
  }

  /// <summary>
  /// A unit passes if it is a known name on its own. Failing that, it must contain the separator
  /// exactly once, with a known name on each side. For example, with known names a and b, a +
  /// separator + b passes, a + separator + a + separator + b fails, and a plain unknown name fails.
  /// </summary>
  private static bool IsWellFormedUnit(Value unit)
  {
    string text = unit.ToString();
    if (FormulaEvaluator.IsKnownUnit(text))
      return true;
    int index = text.IndexOf(StringTable.foup(620519990), StringComparison.Ordinal);
    // An index of -1 means no separator was found. A second match after the first means the
    // separator appears twice, which is also rejected.
    if (index == -1 || text.IndexOf(StringTable.foup(620519990), index + 1, StringComparison.Ordinal) != -1)
      return false;
    string numerator = text.Substring(0, index);
    // The denominator starts five characters after the separator's start index.
    string denominator = text.Substring(index + 5);
    return FormulaEvaluator.IsKnownUnit(numerator) && FormulaEvaluator.IsKnownUnit(denominator);
  }

  private static bool IsKnownUnit(string unit)
  {
    return FormulaEvaluator.grzl.Contains(unit);
  }

  private static bool IsWellFormedCurrencyCode(Value currency)
  {
    string text = currency.ToString();
    // Only a length of exactly three ASCII letters passes; case is not checked here.
    return text.Length == 3 && FormulaEvaluator.IsAsciiLetter(text[0]) && FormulaEvaluator.IsAsciiLetter(text[1]) && FormulaEvaluator.IsAsciiLetter(text[2]);
  }

  private static bool IsAsciiLetter(char c)
  {
    // Only the 52 ASCII letters pass, so accented or other non-ASCII letters fail.
    return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
  }

  /// <summary>
  /// A missing options value becomes a fresh object built by hkyv, so later lookups find nothing
  /// and GetOption falls back to its defaults. Any other value is passed to NumberMath.ashc.
  /// </summary>
  private dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd CoerceOptions(Value options)
  {
    if (Comparer.cswi(options))
      return (dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd) dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd.hkyv(this.Globals, (Context) null);
    return NumberMath.ashc(hmmo, options);
  }

  private PageSlot ResolveLocale(Value locales)
  {
    return new PageSlot(this.Globals, 0U, 0U);
  }

  /// <summary>
  /// Returns the default unconverted when the value is missing. Otherwise it converts the value
  /// according to kind and, when the allowed list is non-empty, looks for the converted value in
  /// that list.
  /// </summary>
  private Value GetOption<T>(Value options, string name, FormulaEvaluator.aaeu kind, T[] allowedValues, T defaultValue) where T : Value
  {
    Value value = options.fxug((Value) name);
    if (Comparer.cswi(value))
    {
      // Defaults equal to one specific string are reported before being returned, because the
      // default stands in for an option the caller did not supply.
      if ((Value) defaultValue == (Value) StringTable.foup(619445589))
        Logger3.ecmq(hmmo, StringTable.foup(620519938));
      return (Value) defaultValue;
    }
    switch (kind)
    {
      case (FormulaEvaluator.aaeu) 0:
        value = (Value) NumberMath.asft(value);
        break;
      case (FormulaEvaluator.aaeu) 1:
        // Kind 1 converts to a double. NaN is reported, but the NaN value is still stored and
        // returned.
        double number = NumberMath.asfv(value);
        if (double.IsNaN(number))
          Logger3.ecmq(hmmo, StringTable.foup(620520431));
        value = (Value) number;
        break;
      case (FormulaEvaluator.aaeu) 2:
        value = (Value) NumberMath.asgw(value);
        break;
      // An unrecognised kind is reported through ecmu and leaves the value unconverted.
      default:
        Logger3.ecmu(StringTable.foup(619633917), StringTable.foup(620520394));
        break;
    }
    // An empty allowed list means any converted value is accepted. Array.IndexOf compares entries
    // using the elements' Equals.
    if (allowedValues.Length != 0)
    {
      Value[] allowed = allowedValues;
      if (Array.IndexOf<Value>(allowed, value) == -1)
        Logger3.ecmq(hmmo, StringTable.foup(620520413));
    }
    return value;
  }
}
[ComVisible(true)]
[VersionInfo((VersionKind) 1)]
internal sealed partial class PropertyMap : dni, IEnumerable, IEnumerable<KeyValuePair<dnz, dnz>>
{
  private PropertyMap(myk context, jme key, ouu source, jme path, dnz target)
    : base(context, key, source, path)
  {
    this.gseq = target;
  }

  [SpecialName]
  internal override string TypeName() => StringTable.foup(619298759);

  [SpecialName]
  public override dnz Target()
  {
    return this.gseq;
  }

  public IEnumerator<KeyValuePair<dnz, dnz>> GetEnumerator()
  {
    // Enumerates the entries of the target, viewed as zmi. A target that is not a zmi makes this
    // cast throw.
    return ((zmi) (object) this.gseq).goha().GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator()
  {
    return (IEnumerator) this.GetEnumerator();
  }

  internal static PropertyMap Create(myk context, jme key, ouu source, jme path, dnz target)
  {
    return new PropertyMap(context, key, source, path, target);
  }

  /// <summary>
  /// Walks the keys in order, indexing into the current value each time it is a zmi. A step whose
  /// current value is not a zmi is skipped, and the value is left as it was. Any exception thrown
  /// by an indexer is replaced with an ArgumentException naming the key that failed. An empty key
  /// list returns the target itself. The final cast throws if the value is not a T.
  /// </summary>
  public override T __n606f4d2c0a95dafd966bd5c7<T>(params string[] keys)
  {
    dnz current = this.gseq;
    foreach (string key in keys)
    {
      try
      {
        if ((object) current is zmi map)
          current = map[key];
      }
      catch
      {
        throw new ArgumentException(key);
      }
    }
    return (T) (object) current;
  }

  protected override ouu ResolveSource()
  {
    // Once gsep has been set here, it is returned by every later call, even when the condition
    // becomes false. The base source is used only while gsep is null.
    if (this.Target().__nde97c4a10f0b6079ca1e567e())
    {
      SyntaxNode node = wwd.ftcf(this.Target());
      ksu converter = new hvl().fspi(hwn.caho).cacf();
      iah runtime = this.fmwo().dian();
      this.gsep = runtime.cbea(converter.__na2cb14c8bfe1b53a45d87017((object) node));
    }
    return this.gsep ?? base.ResolveSource();
  }
}
internal sealed partial class SourceRegistration : BaseSetFunction
{
  /// <summary>
  /// Keeps the binding in gshh. RegisterOptions publishes it as the table's single entry.
  /// </summary>
  public SourceRegistration(Context context, ExecutionAgent agent, SourceBinding binding, FunctionLibrary2 library)
    : base(context, agent)
  {
    this.owner = (object) library;
    this.gshh = binding;
  }

  protected override void RegisterOptions()
  {
    BindingTable table = new BindingTable(2, false);
    table[(PropertyKey) StringTable.foup(618869798)] = (Value) new CellValue((Value) this.gshh, new bool?(true), new bool?(false), new bool?(true));
    this.hkxx(table);
    AttributeList attributes = new AttributeList(1);
    attributes[AttributeKeys.edcw] = (Value) new CellValue((Value) StringTable.foup(620520297), (BindingMode) 16);
    this.hkxy(attributes);
  }
}
internal sealed partial class FunctionInvoker : BaseNode
{
  /// <summary>
  /// The resolver is stored in gsla. As with FormulaEvaluator, SetHost must precede the endBuffer
  /// line, which wraps GetHost's result.
  /// </summary>
  internal FunctionInvoker(
    Context context,
    ExecutionAgent agent,
    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd prototype,
    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd hostPrototype,
    StringValue2 name,
    Func<Frame, dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd> resolver)
    : base(context, agent, name)
  {
    this.gsla = resolver;
    this.owner = (object) prototype;
    this.SetHost(new NamedPropertyDefinition(context, agent, (Frame) this, hostPrototype, name));
    this.startBuffer = (Value) new CellValue((Value) ValueFactory.erfc, (BindingMode) 16);
    this.endBuffer = (Value) new CellValue((Value) this.GetHost(), (BindingMode) 42);
  }

  internal NamedPropertyDefinition GetHost()
  {
    return this.gslb;
  }

  internal void SetHost(NamedPropertyDefinition host) => this.gslb = host;

  /// <summary>
  /// thisValue is ignored; only the arguments and this node are passed on.
  /// </summary>
  public override Value Invoke(Value thisValue, Value[] arguments)
  {
    return this.__n05ccef9f0407376545883ac6(arguments, (pxy) this);
  }

  /// <summary>
  /// A null source yields an empty argument list. Any other string, including an empty one, becomes
  /// the single argument.
  /// </summary>
  public dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd Execute(string source)
  {
    Value[] noArguments = Array.Empty<Value>();
    return this.__n05ccef9f0407376545883ac6(source != null ? new Value[1]
    {
      (Value) source
    } : noArguments, (pxy) this);
  }

  /// <summary>
  /// Returns null when Globals.bdyy reports no flags. Otherwise the generator comes from the
  /// current frame if scope.efwe finds one. The second argument to efwi tells whether that
  /// generator is this invoker.
  /// </summary>
  private Value GetCallerValue()
  {
    ArgumentFlags flags = this.Globals.bdyy();
    if (flags == null)
      return (Value) null;
    rdx scope = this.Globals.bdwt;
    fff frame;
    GeneratorObject generator = scope.efwe(out frame) ? frame.blkz : (GeneratorObject) null;
    return (Value) scope.efwi((Value) flags.gyqv, (Value) generator == (Value) this);
  }

  [Serializable]
  private sealed partial class Factory
  {
    static Factory() => gslg = new FunctionInvoker.Factory();

    internal jkt CreateInstance(Context context, ExecutionAgent agent, object state)
    {
      return new jkt(context);
    }
  }
}
internal sealed partial class EmbeddedFile : wdj
{
  internal EmbeddedFile(PageContext context, Bitmap2 content, RectangleF bounds, RectangleF clip)
    : base(context, bounds, clip)
  {
    // fpyw is called on the bitmap before it is stored. GetContent calls it again each time the
    // bitmap is handed out.
    content.fpyw();
    this.gsxk = content;
  }

  internal EmbeddedFile(XmlElement element, PageContext context)
    : base(context)
  {
    // LoadXml sets the path first. The path is then rewritten through cxm.ayww, and the rewritten
    // path picks both the source and the extension passed to Bitmap2.foih. ValidateState then
    // throws if either result is missing.
    this.LoadXml(element);
    this.gsxl = cxm.ayww(emmu.gdzh().Value.dkff(), this.gsxl);
    this.gsxk = Bitmap2.foih(context, emmu.gdyq(this.gsxl).bijq(), Path.GetExtension(this.gsxl), false);
    this.ValidateState();
  }

  static EmbeddedFile() => EmbeddedFile.gsxj = new Regex(StringTable.foup(619091367), RegexOptions.IgnoreCase);

  internal override void LoadXml(XmlElement element)
  {
    // The attribute read here is the one named in ValidateFileName's error message. ExtractPath
    // trims it before the base class reads the rest of the element.
    this.gsxl = this.ExtractPath(ElementFactory.ebed(element, StringTable.foup(619313907), true));
    base.LoadXml(element);
  }

  /// <summary>
  /// Values without the expected prefix are returned unchanged. Prefixed values go through the
  /// case-insensitive regex: a match returns only the named group, and a failed match returns the
  /// input unchanged.
  /// </summary>
  private string ExtractPath(string value)
  {
    if (!value.StartsWith(StringTable.foup(619638264)))
      return value;
    Match match = EmbeddedFile.gsxj.Match(value);
    return !match.Success ? value : match.Groups[StringTable.foup(619091273)].Value;
  }

  internal override void Accept(ShapeVisitor visitor)
  {
    visitor.__ncd0f0c7ff805da846db91033(this);
  }

  public string GetFileName()
  {
    string fileName = this.gsxl;
    return fileName;
  }

  /// <summary>
  /// Validation runs before assignment, so a null or empty name throws and leaves the stored name
  /// as it was.
  /// </summary>
  internal void SetFileName(string value)
  {
    this.ValidateFileName(value);
    this.gsxl = value;
  }

  /// <summary>
  /// Each call runs emne, then calls fpyw on the stored bitmap, before returning the same instance.
  /// </summary>
  public Bitmap2 GetContent()
  {
    this.emne();
    this.gsxk.fpyw();
    Bitmap2 content = this.gsxk;
    return content;
  }

  /// <summary>
  /// Checks the name, then the content, then base state. Getting the content here also runs fpyw on
  /// the bitmap.
  /// </summary>
  internal override void ValidateState()
  {
    this.ValidateFileName(this.GetFileName());
    this.ValidateContent(this.GetContent());
    base.ValidateState();
  }

  private void ValidateFileName(string fileName)
  {
    if (string.IsNullOrEmpty(fileName))
      throw new ArgumentException(string.Format(StringTable.foup(619109963), (object) StringTable.foup(619313907), (object) StringTable.foup(619313890)));
  }

  private void ValidateContent(Bitmap2 content)
  {
    if (content == null)
      throw new ArgumentException(string.Format(StringTable.foup(619109963), (object) StringTable.foup(619361907), (object) StringTable.foup(619313890)));
  }

  public EmbeddedFile Clone()
  {
    return (EmbeddedFile) this.__n8a01598f886420f771a285e5(true, this.emmu);
  }

  /// <summary>
  /// Content is copied first, deeply or by reference depending on deep. CopyStateFrom then always
  /// copies the file path, whichever branch ran.
  /// </summary>
  internal override AnchorBase CloneWith(bool deep, PageContext context)
  {
    this.emne();
    EmbeddedFile clone = new EmbeddedFile(context);
    if (deep)
      clone.__n0925045f618cdd3facfdf94d((wdj) this);
    else
      clone.CopyFrom((wdj) this);
    clone.CopyStateFrom((wdj) this);
    return (AnchorBase) clone;
  }

  internal override void CopyFrom(AnchorBase source)
  {
    // Takes the source's bitmap through GetContent, so fpyw runs on it for this new holder.
    this.gsxk = ((EmbeddedFile) source).GetContent();
    base.CopyFrom(source);
  }

  internal override void CopyStateFrom(AnchorBase source)
  {
    EmbeddedFile file = (EmbeddedFile) source;
    this.gsxl = file.gsxl;
    base.CopyStateFrom((AnchorBase) file);
  }

  /// <summary>
  /// fpyx runs on the bitmap before base cleanup.
  /// </summary>
  internal override void __neadaffd5c94f0c07506273bd()
  {
    this.gsxk.fpyx();
    base.__neadaffd5c94f0c07506273bd();
  }
}
internal sealed partial class RowRegistry : BaseFieldMapping
{
  /// <summary>
  /// Fixes the Type returned by ValueType. RegisterColumns then adds three names with binding kind
  /// 3.
  /// </summary>
  static RowRegistry() => RowRegistry.gvta = typeof (phs);

  public override void RegisterColumns()
  {
    this.fplc(StringTable.foup(619331067), (BindingKind) 3);
    this.fplc(StringTable.foup(619431210), (BindingKind) 3);
    this.fplc(StringTable.foup(618910524), (BindingKind) 3);
  }

  [SpecialName]
  public override Type ValueType() => RowRegistry.gvta;

  [SpecialName]
  protected override Type ElementType() => ObjectPrototype2.ObjectType;
}
internal sealed partial class CounterRegistry : BaseFieldMapping
{
  /// <summary>
  /// Fixes the Type returned by ValueType. RegisterCounters then adds two names with binding kind
  /// 3.
  /// </summary>
  static CounterRegistry() => CounterRegistry.gwow = typeof (yis);

  public override void RegisterCounters()
  {
    this.fplc(StringTable.foup(618910086), (BindingKind) 3);
    this.fplc(StringTable.foup(619373442), (BindingKind) 3);
  }

  [SpecialName]
  public override Type ValueType() => CounterRegistry.gwow;

  [SpecialName]
  protected override Type ElementType() => ObjectPrototype2.ObjectType;
}
internal sealed partial class NodeHolder : dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd, dba
{
  internal NodeHolder(Context context, ObjectPrototype prototype, ObjectValue node)
    : base(context)
  {
    this.owner = (object) prototype;
    this.SetNode(node);
  }

  /// <summary>
  /// Through interface dba, the holder reports KeyFilter.Symbol and yields the stored node as its
  /// value.
  /// </summary>
  KeyFilter dba.__n94dd098353406037e7102fd3() => KeyFilter.Symbol;

  Value dba.__n8b060a78001847521c7d9df5()
  {
    return (Value) this.GetNode();
  }

  internal ObjectValue GetNode()
  {
    return this.gxdp;
  }

  private void SetNode(ObjectValue node) => this.gxdp = node;
}
internal sealed partial class MethodDispatcher : BaseColorMap
{
  /// <summary>
  /// Fixes the Type returned by ObjectType. Of the two registered names, the first uses binding
  /// kind 3 and the second kind 1.
  /// </summary>
  static MethodDispatcher() => MethodDispatcher.gyai = typeof (ccx);

  [SpecialName]
  public override Type ObjectType() => MethodDispatcher.gyai;

  public override void RegisterColumns()
  {
    this.fplc(StringTable.foup(619642690), (BindingKind) 3);
    this.fplc(StringTable.foup(619373442), (BindingKind) 1);
  }

  /// <summary>
  /// Chooses the action by exact comparison of the method name. The first name returns atvi through
  /// dkpt. The second passes the first argument's text to atvj, so it needs at least one argument.
  /// The third returns atvk's value along with that value's runtime type. Any other name gets
  /// dkpo's result.
  /// </summary>
  protected override Attribute InvokeMethod(string name, Attribute target, Attribute[] arguments)
  {
    ccx instance = (ccx) target.__ncbeaa896b9e9f4f17c068c5e();
    if (name == StringTable.foup(619063176))
      return this.dkpt(instance.atvi());
    if (name == StringTable.foup(619063192))
    {
      instance.atvj(arguments[0].ToString());
      return this.dkpo();
    }
    if (!(name == StringTable.foup(619063144)))
      return this.dkpo();
    return this.dkps(instance.atvk(), instance.atvk().GetType());
  }
}
internal sealed partial class CellEvaluator : BaseNode
{
  /// <summary>
  /// The formatter is built and stored before endBuffer wraps it, and startBuffer holds 0.
  /// </summary>
  internal CellEvaluator(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library)
    : base(context, agent, CellEvaluator.gyqa)
  {
    this.owner = (object) functions;
    this.SetFormatter(new FormatterFunctions(context, agent, (Frame) this, library));
    this.startBuffer = (Value) new CellValue((Value) 0, (BindingMode) 16);
    this.endBuffer = (Value) new CellValue((Value) this.GetFormatter(), (BindingMode) 42);
  }

  static CellEvaluator() => CellEvaluator.gyqa = new StringValue2(StringTable.foup(620525643));

  private FormatterFunctions GetFormatter()
  {
    return this.gyqb;
  }

  private void SetFormatter(FormatterFunctions formatter) => this.gyqb = formatter;

  /// <summary>
  /// Uses the formatter itself as the receiver for gyqe.
  /// </summary>
  public qyv Evaluate()
  {
    return this.gyqe((Value) this.GetFormatter());
  }

  /// <summary>
  /// Passes owningAgent.bppu() as both the second and third arguments of jiv.
  /// </summary>
  private static qyv CreateEvaluation(Context context, ExecutionAgent agent, ExecutionAgent owningAgent) => new qyv(context, new jiv((jlf) null, owningAgent.bppu(), owningAgent.bppu(), (jlf) null, owningAgent, (jml) null, (bmw) null), owningAgent);

  private static dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetFormatterOf(Frame frame)
  {
    return (dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd) frame.dwky().GetFormatter();
  }

  /// <summary>
  /// A missing thisValue is reported with a null message through Logger3.ecmp. After that, the
  /// value goes to gyqe just like any other.
  /// </summary>
  public override dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd Evaluate(Value[] arguments, Value thisValue)
  {
    if (Comparer.cswi(thisValue))
      Logger3.ecmp(hmmo, (string) null);
    return this.gyqe(thisValue);
  }
}
