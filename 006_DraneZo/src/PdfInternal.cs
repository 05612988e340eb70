/*
 * Holds several unrelated internal types: a percent-to-amount converter, a streaming JSON text
 * writer with optional indentation, property and function registration maps for script bindings, a
 * gradient-like XML node with four geometry values, and script-facing objects for tracking items.
 * The JSON writer is the largest piece: a container-kind stack and a per-container value-count
 * stack drive comma, newline, indent and property-name placement as tokens are written. The
 * binding classes each pair a fixed component type with a set of member names, or with callback
 * functions exposed to a script engine. Types share no state with each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

#nullable disable
internal sealed class PercentConverter : ProjectorRegistry
{
  /// <summary>
  /// Scales a percentage into an amount by turning it into a fraction and applying it to a value
  /// read from the scope's session.
  /// </summary>
  protected override Quantity2 ConvertPercent(ISessionScope scope, double percent)
  {
    // Worked example: percent 50 gives fraction 0.5, so the result is half of the converted
    // session value; 0 gives 0 and 150 gives 1.5 times it.
    double fraction = percent / 100.0;
    Amount amount = Measurement.CreateHzmSixth(fraction * scope.GetSession().gusl().ConvertTo(TagKind.Option14));
    return amount;
  }
}

internal sealed partial class JsonWriter : ValueSink2
{
  /// <summary>
  /// Indentation is on whenever the indent string is non-empty; null becomes empty, which turns all
  /// newlines and indents off and gives compact output.
  /// </summary>
  public JsonWriter(TextWriter writer, string indentChars)
  {
    this._writer = writer;
    if (this._writer == null)
      throw new ArgumentNullException("writer");
    // Rejects any indent string that contains a non-whitespace character, because the text is
    // written verbatim before every nested line.
    if (!string.IsNullOrWhiteSpace(indentChars))
      throw new ArgumentException("Value must be whitespace.", "indentChars");
    this._indentChars = indentChars ?? string.Empty;
    // The two stacks always move together: PushContainer pushes onto both and PopContainer pops
    // both, so their counts stay equal and Depth reads either.
    this._valueCounts = new JsonWriter.ValueStack<int>(8);
    this._containers = new JsonWriter.ValueStack<JsonWriter.JsonContainerKind>(8);
  }

  internal int Depth() => this._containers.Count();

  public override void WriteStartArray()
  {
    this.PushContainer(JsonWriter.JsonContainerKind.Array);
  }

  public override void WriteEndArray() => this.PopContainer();

  public override void WriteStartObject() => this.PushContainer(JsonWriter.JsonContainerKind.Object);

  public override void WriteEndObject() => this.PopContainer();

  /// <summary>
  /// A name is only stored here; WriteToken emits it just before the next value, so exactly one
  /// value must follow each name before another name or the closing brace.
  /// </summary>
  public override void WritePropertyName(string name)
  {
    if (name == null)
      throw new ArgumentNullException(nameof (name));
    if (this.Depth() == 0 || this._containers.Peek() != JsonWriter.JsonContainerKind.Object)
      throw new InvalidOperationException("Pending name can only be written inside an object.");
    if (this._pendingName != null)
      throw new InvalidOperationException("Pending name: " + this._pendingName);
    this._pendingName = name;
  }

  /// <summary>
  /// A null string is written as the bare literal null, not as an empty quoted string.
  /// </summary>
  public override void WriteValue(string value)
  {
    switch (value)
    {
      case null:
        this.WriteNull();
        break;
      default:
        this.WriteToken(value, JsonWriter.JsonValueKind2.QuotedString);
        break;
    }
  }

  public override void WriteNull()
  {
    this.WriteToken("null", JsonWriter.JsonValueKind2.ValueOrNull);
  }

  public override void WriteBoolean(bool value)
  {
    this.WriteToken(value ? "true" : "false", JsonWriter.JsonValueKind2.ValueOrNull);
  }

  public void WriteNumber(int value)
  {
    this.WriteToken(value.ToString((IFormatProvider) CultureInfo.InvariantCulture), JsonWriter.JsonValueKind2.ValueOrNull);
  }

  public override void WriteNumber(long value)
  {
    this.WriteToken(value.ToString((IFormatProvider) CultureInfo.InvariantCulture), JsonWriter.JsonValueKind2.ValueOrNull);
  }

  /// <summary>
  /// NaN and infinities have no JSON form, so they are rejected rather than written as invalid
  /// tokens.
  /// </summary>
  public override void WriteNumber(double value)
  {
    if (double.IsNaN(value) || double.IsInfinity(value))
      throw new ArgumentOutOfRangeException("var", (object) value, (string) null);
    this.WriteToken(value.ToString((IFormatProvider) CultureInfo.InvariantCulture), JsonWriter.JsonValueKind2.ValueOrNull);
  }

  private bool IsIndenting()
  {
    return this._indentChars != string.Empty;
  }

  private void WriteNewLine()
  {
    if (!this.IsIndenting())
      return;
    this._writer.WriteLine();
  }

  /// <summary>
  /// A null count means the current depth; PopContainer passes depth minus one so the closing
  /// bracket lines up with the line that opened it.
  /// </summary>
  private void WriteIndent(int? count)
  {
    if (!this.IsIndenting())
      return;
    int total = count ?? this.Depth();
    for (int index = 0; index < total; ++index)
      this._writer.Write(this._indentChars);
  }

  /// <summary>
  /// The opening bracket goes through WriteToken before the push, so it is placed and counted as a
  /// value of the enclosing container (comma, pending name, indent) rather than of the new one.
  /// </summary>
  private void PushContainer(JsonWriter.JsonContainerKind kind)
  {
    this.WriteToken(kind == JsonWriter.JsonContainerKind.Object ? "{" : "[", JsonWriter.JsonValueKind2.Raw);
    this._valueCounts.Push(0);
    this._containers.Push(kind);
  }

  /// <summary>
  /// Closing with a name still pending is refused, since that name would otherwise be lost without
  /// a value.
  /// </summary>
  private void PopContainer()
  {
    if (this.Depth() == 0)
      throw new InvalidOperationException("Cannot pop without a matching push.");
    if (this._pendingName != null)
      throw new InvalidOperationException("Pending name: " + this._pendingName);
    // An empty container gets no newline, so it closes inline as {} or []; a non-empty one closes
    // on its own line.
    if (this._valueCounts.Peek() > 0)
    {
      this.WriteNewLine();
      this.WriteIndent(new int?(this.Depth() - 1));
    }
    this._writer.Write(this._containers.Pop() == JsonWriter.JsonContainerKind.Object ? "}" : "]");
    this._valueCounts.Pop();
  }

  /// <summary>
  /// Trace with indent of two spaces: StartObject, name "a", number 1, EndObject writes "{", then
  /// newline, two spaces, "a" in quotes, ": 1", newline and "}".
  /// </summary>
  private void WriteToken(string text, JsonWriter.JsonValueKind2 kind)
  {
    // At depth zero only a container opener (Raw) is allowed, so scalars can never appear outside
    // an array or object.
    if (this.Depth() == 0 && kind != JsonWriter.JsonValueKind2.Raw)
      throw new InvalidOperationException("Cannot write values without a matching push.");
    TextWriter writer = this._writer;
    if (this.Depth() > 0)
    {
      // Inside an object every value needs a name set by WritePropertyName first; a second value
      // after one name lands here.
      if (this._containers.Peek() == JsonWriter.JsonContainerKind.Object && this._pendingName == null)
        throw new InvalidOperationException("Too many values are written inside an object.");
      // The comma goes before the newline, so it ends the previous line rather than starting the
      // new one.
      if (this._valueCounts.Peek() > 0)
        writer.Write(',');
      this.WriteNewLine();
    }
    string name = this._pendingName;
    this._pendingName = (string) null;
    if (name != null)
    {
      this.WriteIndent(new int?());
      JsonWriter.WriteQuoted(name, writer);
      writer.Write(this.IsIndenting() ? ": " : ":");
    }
    // Array elements have no name, so they get the indent here instead of from the name branch
    // above.
    if (this.Depth() > 0 && this._containers.Peek() == JsonWriter.JsonContainerKind.Array)
      this.WriteIndent(new int?());
    if (kind == JsonWriter.JsonValueKind2.QuotedString)
      JsonWriter.WriteQuoted(text, writer);
    else
      writer.Write(text);
    // At depth zero there is no count to bump, which is the case for the root container's opening
    // bracket.
    if (this.Depth() <= 0)
      return;
    // The stack is a struct field, so a ref local is used to read and update the top count on the
    // field itself rather than on a copy.
    ref JsonWriter.ValueStack<int> counts = ref this._valueCounts;
    counts.SetTop(counts.Peek() + 1);
  }

  /// <summary>
  /// Null text gives length zero and writes two quotes, an empty string.
  /// </summary>
  private static void WriteQuoted(string text, TextWriter writer)
  {
    int length = (text ?? string.Empty).Length;
    writer.Write('"');
    for (int index = 0; index < length; ++index)
    {
      char ch = text[index];
      switch (ch)
      {
        case '\b':
          writer.Write("\\b");
          break;
        case '\t':
          writer.Write("\\t");
          break;
        case '\n':
          writer.Write("\\n");
          break;
        case '\f':
          writer.Write("\\f");
          break;
        case '\r':
          writer.Write("\\r");
          break;
        default:
          switch (ch)
          {
            case '"':
            case '\\':
              writer.Write('\\');
              writer.Write(ch);
              continue;
            default:
              if (ch < ' ')
              {
                writer.Write("\\u");
                int code = (int) ch;
                writer.Write(code.ToString("x4", (IFormatProvider) CultureInfo.InvariantCulture));
                continue;
              }
              writer.Write(ch);
              continue;
          }
      }
    }
    writer.Write('"');
  }

  private partial struct ValueStack<T0> : IEnumerable<T0>, IEnumerable where T0 : struct
  {
    public ValueStack(int capacity)
    {
      this = new JsonWriter.ValueStack<T0>();
      this._items = new T0[capacity];
      this.SetCount(0);
    }

    private int Capacity() => this._items.Length;

    public int Count() => this._count;

    private void SetCount(int count) => this._count = count;

    public T0 Peek()
    {
      if (this.Count() <= 0)
        throw new InvalidOperationException();
      return this._items[this.Count() - 1];
    }

    /// <summary>
    /// Replaces the top item in place; the stack must be non-empty, since with a count of zero the
    /// index is minus one.
    /// </summary>
    public void SetTop(T0 value)
    {
      this._items[this.Count() - 1] = value;
    }

    /// <summary>
    /// Assigning this to the enumerator copies the struct, so the enumerator keeps the count as it
    /// was at this call while sharing the item array.
    /// </summary>
    public IEnumerator<T0> GetEnumerator()
    {
      JsonWriter.ValueStack<T0>.ValueStackEnumerator enumerator = new JsonWriter.ValueStack<T0>.ValueStackEnumerator(0);
      enumerator._stack = this;
      return (IEnumerator<T0>) enumerator;
    }

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

    /// <summary>
    /// Growth doubles the capacity with a floor of 4: a full stack of 8 grows to 16, and a
    /// zero-capacity one grows to 4.
    /// </summary>
    public void Push(T0 value)
    {
      int capacity = this.Capacity();
      if (this.Count() == capacity)
        Array.Resize<T0>(ref this._items, Math.Max(capacity * 2, 4));
      this._items[this.Count()] = value;
      this.SetCount(this.Count() + 1);
    }

    public T0 Pop()
    {
      if (this.Count() == 0)
        throw new InvalidOperationException();
      T0 top = this.Peek();
      this.SetTop(default (T0));
      this.SetCount(this.Count() - 1);
      return top;
    }

    internal sealed partial class ValueStackEnumerator : IEnumerator<T0>, IEnumerator, IDisposable
    {
      /// <summary>
      /// Hand-written iterator state: 0 before the first move, 1 after yielding an item, -1 while a
      /// move runs, -2 once disposed; any state other than 0 or 1 ends the enumeration.
      /// </summary>
      [DebuggerHidden]
      public ValueStackEnumerator(int state) => this._state = state;

      [DebuggerHidden]
      void IDisposable.Dispose() => this._state = -2;

      /// <summary>
      /// Items are yielded from index 0 upward, that is bottom to top, the reverse of pop order.
      /// </summary>
      bool IEnumerator.MoveNext()
      {
        int state = this._state;
        if (state == 0)
        {
          this._state = -1;
          this._index = 0;
        }
        else if (state == 1)
        {
          this._state = -1;
          ++this._index;
        }
        else
          return false;
        if (this._index < this._stack.Count())
        {
          this._current = this._stack._items[this._index];
          this._state = 1;
          return true;
        }
        return false;
      }

      T0 IEnumerator<T0>.Current
      {
        [DebuggerHidden] get => this._current;
      }

      [DebuggerHidden]
      void IEnumerator.Reset() => throw new NotSupportedException();

      object IEnumerator.Current
      {
        [DebuggerHidden] get => (object) this._current;
      }
    }
  }
}

internal sealed partial class JozClassMap : PropertyBindingBase
{
  static JozClassMap() => JozClassMap.s_componentType = typeof (SpreadsheetOptions);

  /// <summary>
  /// Registers two member names for the component type with read-write access; the names are passed
  /// through exactly as written.
  /// </summary>
  public override void RegisterMembers()
  {
    this.Set("SetTextRise", AccessFlags.ReadWrite);
    this.Set("Tz", AccessFlags.ReadWrite);
  }

  [SpecialName]
  public override Type ComponentType() => JozClassMap.s_componentType;

  [SpecialName]
  protected override Type ParentType() => FieldKindRegistry.ehwt;
}

internal sealed partial class GgwClassMap : PropertyBindingBase
{
  static GgwClassMap() => GgwClassMap.s_componentType = typeof (CloneableNode);

  /// <summary>
  /// Registers five member names for its component type with read-write access; two of them are
  /// also registered by the map above.
  /// </summary>
  public override void RegisterMembers()
  {
    this.Set("T*", AccessFlags.ReadWrite);
    this.Set("J", AccessFlags.ReadWrite);
    this.Set("j", AccessFlags.ReadWrite);
    this.Set("SetTextRise", AccessFlags.ReadWrite);
    this.Set("Tz", AccessFlags.ReadWrite);
  }

  [SpecialName]
  public override Type ComponentType() => GgwClassMap.s_componentType;

  [SpecialName]
  protected override Type ParentType() => FieldKindRegistry.ehwt;
}

internal sealed partial class YihFunctionSet : FieldCollector2
{
  static YihFunctionSet() => YihFunctionSet.s_componentType = typeof (XmlTextElement2);

  /// <summary>
  /// Publishes this instance in a static field; Lookup reads that field, so Lookup needs
  /// RegisterMembers to have run first, or it dereferences null.
  /// </summary>
  public override void RegisterMembers()
  {
    this.Set("Li", AccessFlags.ReadWrite);
    YihFunctionSet.s_instance = this;
  }

  [SpecialName]
  public override Type ComponentType() => YihFunctionSet.s_componentType;

  /// <summary>
  /// MarkID resolves the element's current text as a name, or yields the null value when no text is
  /// set; ActualText and Alt replace the text with the first argument and yield the empty value, so
  /// they need at least one argument; every other name goes to the base class.
  /// </summary>
  protected override Operand Create(string name, Operand target, Operand[] args)
  {
    XmlTextElement2 element = (XmlTextElement2) target.GetValue();
    if (name == "MarkID")
    {
      if (element.GetText() != null)
        return this.ResolveByName(element.GetText());
      return this.GetNullValue();
    }
    if (!(name == "ActualText") && !(name == "Alt"))
      return base.Create(name, target, args);
    element.SetText(args[0].ToString());
    return this.GetEmptyValue();
  }

  /// <summary>
  /// A null element contributes no names and is not an error.
  /// </summary>
  protected override void CollectNames(ElementBase8 element, Dictionary<string, bool> names)
  {
    if (element == null)
      return;
    this.CollectFields(element, names);
  }

  protected override void OnCreated(Operand operand) => base.OnCreated(operand);

  public static Operand Lookup(string name)
  {
    YihFunctionSet instance = YihFunctionSet.s_instance;
    Operand operand = instance.ResolveByName(name);
    return operand;
  }

  [SpecialName]
  protected override Type ParentType() => FieldKindRegistry.ehwt;
}

internal sealed partial class WxiClassMap : PropertyBindingBase
{
  static WxiClassMap() => WxiClassMap.s_componentType = typeof (KeyedTemplate);

  public override void RegisterMembers()
  {
    this.Set("Tz", AccessFlags.ReadWrite);
    this.Set("J", AccessFlags.ReadWrite);
  }

  [SpecialName]
  public override Type ComponentType() => WxiClassMap.s_componentType;

  [SpecialName]
  protected override Type ParentType() => FieldKindRegistry.ehwt;
}

internal sealed partial class SpanElement2 : XmlGroupNode
{
  internal SpanElement2(
    ResourceRegistry4 registry,
    List<GradientStop> stops,
    PointF origin,
    PointF target,
    float width,
    float height)
    : base(registry, stops)
  {
    this._origin = origin;
    this._target = target;
    this._width = width;
    this._height = height;
  }

  internal SpanElement2(ResourceRegistry4 registry, List<GradientStop> stops)
    : base(registry, stops)
  {
  }

  /// <summary>
  /// Building from XML reads the four geometry values and then revalidates, so a width or height
  /// read as zero or less makes construction throw.
  /// </summary>
  internal SpanElement2(XmlElement element, ResourceRegistry4 registry)
    : base(element, registry)
  {
    this.LoadFromXml(element);
    this.Revalidate();
  }

  /// <summary>
  /// The two radius attributes are read with 0.0 as the value passed alongside the name; the base
  /// class loads its own part after these fields are set.
  /// </summary>
  internal override void LoadFromXml(XmlElement element)
  {
    this._origin = SvgParser.GetPointAttribute(element, "X1", true);
    this._target = SvgParser.GetPointAttribute(element, "X2", true);
    this._width = SvgParser.GetFloatAttribute(element, "StrokeRadius", 0.0f, true);
    this._height = SvgParser.GetFloatAttribute(element, "EndRadius", 0.0f, true);
    base.LoadFromXml(element);
  }

  internal override void __n8434553e4cedd6c23429b2a2(ContentVisitorBase visitor)
  {
    visitor.OnTextSpan(this);
  }

  public PointF GetOrigin()
  {
    PointF origin = this._origin;
    return origin;
  }

  public void SetOrigin(PointF value) => this._origin = value;

  public PointF GetTarget()
  {
    PointF target = this._target;
    return target;
  }

  public void SetTarget(PointF value) => this._target = value;

  public float GetWidth()
  {
    float width = this._width;
    return width;
  }

  /// <summary>
  /// Validation runs before the assignment, so a rejected value leaves the old width in place.
  /// </summary>
  public void SetWidth(float value)
  {
    this.ValidateWidth(value);
    this._width = value;
  }

  public float GetHeight()
  {
    float height = this._height;
    return height;
  }

  public void SetHeight(float value)
  {
    this.ValidateHeight(value);
    this._height = value;
  }

  internal override void Revalidate()
  {
    this.ValidateWidth(this.GetWidth());
    this.ValidateHeight(this.GetHeight());
    base.Revalidate();
  }

  /// <summary>
  /// Zero is rejected as well as negatives; the message quotes the attribute name the value comes
  /// from.
  /// </summary>
  private void ValidateWidth(float value)
  {
    if ((double) value <= 0.0)
      throw new ArgumentException(string.Format("'{0}' {1}", (object) "StrokeRadius", (object) "Présentation.CloudyEllipseAnnotation.cs"));
  }

  private void ValidateHeight(float value)
  {
    if ((double) value <= 0.0)
      throw new ArgumentException(string.Format("'{0}' {1}", (object) "EndRadius", (object) "Présentation.CloudyEllipseAnnotation.cs"));
  }

  /// <summary>Cloneモデル</summary>
  public SpanElement2 Clone()
  {
    SpanElement2 clone = (SpanElement2) this.CreateChild(true, context3);
    return clone;
  }

  /// <summary>
  /// The clone starts with an empty stop list and then pulls the state across through AddChild; the
  /// deep flag only selects which of the two notification calls runs beforehand.
  /// </summary>
  internal override TreeNode4 Clone(bool deep, ResourceRegistry4 registry)
  {
    this.EnsureValid();
    SpanElement2 clone = new SpanElement2(registry, new List<GradientStop>());
    bool flag = deep;
    if (flag)
      clone.OnChildRemoved(this);
    else
      clone.OnChildAdded(this);
    clone.AddChild(this);
    return clone;
  }

  /// <summary>
  /// Copies the four geometry fields from the given node before passing it to the base; the cast
  /// throws InvalidCastException for any node that is not a SpanElement2.
  /// </summary>
  internal override void AddChild(TreeNode4 node)
  {
    SpanElement2 other = (SpanElement2) node;
    this._origin = other._origin;
    this._target = other._target;
    this._width = other._width;
    this._height = other._height;
    base.AddChild(other);
  }
}

internal sealed partial class NamedFunctionBinding : ResolverBase2
{
  public NamedFunctionBinding(string tag) => this._tag = tag;

  /// <summary>
  /// Installs a script function under this binding's tag in the resolver, with InvokeFallback as
  /// its callback; a second call replaces the earlier entry for the same tag.
  /// </summary>
  public override void RegisterMembers()
  {
    RenderContext2 resolver = this.GetResolver();
    string tag = this.GetTag();
    resolver[tag] = (Operand) new ScriptFunction((IRenderContext3) this.GetResolver(), this.GetTag(), this.GetResolver().__n8f66053aaba4c8de5e2f9200().GetValueNode(), new TokenCallback(this.InvokeFallback), (object) this);
  }

  /// <summary>
  /// Ignores the name, target and arguments and always returns the empty value.
  /// </summary>
  protected Operand InvokeFallback(string name, Operand target, Operand[] args)
  {
    Operand operand = this.GetEmptyValue();
    return operand;
  }

  [SpecialName]
  public override string GetTag()
  {
    string tag = this._tag;
    return tag;
  }
}

internal sealed partial class LogicalFunctionSet : ProxyBase2
{
  internal LogicalFunctionSet(Context6 context, ContextState state, MediaService media, ObjectPrototype prototype)
    : base(context, state)
  {
    this.fkmh = prototype;
    this._media = media;
  }

  /// <summary>
  /// Builds a five-entry property table: a zero value, the media service, and three one-argument
  /// callback functions; the aitem function is also kept in a field. A one-entry symbol table then
  /// maps a built-in key to the string "index".
  /// </summary>
  protected override void RegisterFunctions()
  {
    this._itemFunction = new CallbackFunction(this.fkmm(), "aitem", new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.AddItem), 1, BindingFlags2.Configurable);
    ArgumentList properties = new ArgumentList(5, false);
    properties[(CachedString) "INLINE"] = new ValueDescriptor((ScriptValue2) 0, BindingFlags2.Configurable);
    properties[(CachedString) "WHERE"] = new ValueDescriptor((ScriptValue2) this._media, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.EnumerableSet);
    properties[(CachedString) "asize"] = new ValueDescriptor((ScriptValue2) new CallbackFunction(this.fkmm(), "asize", new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.RemoveItem), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
    properties[(CachedString) "aitem"] = new ValueDescriptor((ScriptValue2) this._itemFunction, BindingFlags2.Configurable | BindingFlags2.Writable);
    properties[(CachedString) "adir"] = new ValueDescriptor((ScriptValue2) new CallbackFunction(this.fkmm(), "adir", new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.HasItem), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
    this.fkmv(properties);
    ExportTable symbols = new ExportTable(1);
    symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2) "index", new bool?(false), new bool?(false), new bool?(true));
    this.fkmw(symbols);
  }

  /// <summary>
  /// Returns the receiver itself, so calls can be chained from script.
  /// </summary>
  private ScriptValue2 AddItem(ScriptValue2 thisValue, ScriptValue2[] args)
  {
    ObjectFlagRegistry registry = this.GetRegistry(thisValue);
    registry.Track(MfnArrayExtensions.ElementAt(args, 0));
    return thisValue;
  }

  /// <summary>
  /// Reports the result of untracking the first argument as one of two cached boolean values.
  /// </summary>
  private ScriptValue2 RemoveItem(ScriptValue2 thisValue, ScriptValue2[] args)
  {
    ObjectFlagRegistry registry = this.GetRegistry(thisValue);
    if (registry.Untrack(MfnArrayExtensions.ElementAt(args, 0)))
      return CachedBoolean.cooh;
    return CachedBoolean.coog;
  }

  private ScriptValue2 HasItem(ScriptValue2 thisValue, ScriptValue2[] args)
  {
    ObjectFlagRegistry registry = this.GetRegistry(thisValue);
    if (registry.IsTracked(MfnArrayExtensions.ElementAt(args, 0)))
      return CachedBoolean.cooh;
    return CachedBoolean.coog;
  }

  /// <summary>
  /// Every callback goes through here, so calling any of them with a receiver that is not an
  /// ObjectFlagRegistry reaches the thrower; the null return is reached only if that call returns.
  /// </summary>
  private ObjectFlagRegistry GetRegistry(ScriptValue2 value)
  {
    ObjectFlagRegistry registry = value as ObjectFlagRegistry;
    if (registry != null)
      return registry;
    ThrowHelper2.ThrowNotAllowed(this.target, "P0RNDMzSpzIwMjUwMDkyMzSpGQMH");
    return (ObjectFlagRegistry) null;
  }
}

internal sealed partial class FormulaSheetBinding : FunctionBase2
{
  /// <summary>
  /// Creates a view bound to this function and the object prototype, then exposes zero through one
  /// descriptor and the view through another whose flags are AllForbidden.
  /// </summary>
  public FormulaSheetBinding(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
    : base(context, state, FormulaSheetBinding.s_name)
  {
    this.fkmh = functionPrototype;
    this.SetView(new ValueBinding4(context, state, this, objectPrototype));
    this.esxn = new ValueDescriptor((ScriptValue2) CachedNumber.Zero, BindingFlags2.Configurable);
    this.esxm = new ValueDescriptor((ScriptValue2) this.GetView(), BindingFlags2.AllForbidden);
  }

  /// <summary>
  /// The interned name is set once per type and passed to the base constructor of every instance.
  /// </summary>
  static FormulaSheetBinding() => FormulaSheetBinding.s_name = new InternedText("RSParam");

  internal ValueBinding4 GetView()
  {
    ValueBinding4 view = this._view;
    return view;
  }

  private void SetView(ValueBinding4 view) => this._view = view;
}
