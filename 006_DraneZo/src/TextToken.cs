/// <summary>
/// Represents a positioned run of text with bounds, font, colour, origin offsets and display flags,
/// and exposes its members to id-based dynamic access. SetText is the central mutator: it stores
/// Value, caches Length, recomputes the leading and trailing break counts from them and clears the
/// cached blank result, while RawText keeps the constructor text. GetFlags, GetNumberWithFlags,
/// GetDoubleWithFlag, SetObjectWithFlag and Invoke switch on numeric ids, handle this class's
/// fields and methods, and pass any other id to the base class. SetHandler lists the member names.
/// </summary>
internal class TextToken : IntervalNode, ITextElement
{
  /// <summary>
  /// The origin offsets start at 0 and change only through the setters or the id dispatch.
  /// </summary>
  public double OriginX;
  public double OriginY;
  public bool IsMarked;
  /// <summary>
  /// HasTransparency reads the top byte of this integer as alpha.
  /// </summary>
  public int Color;
  public string Font;
  /// <summary>
  /// Holds the constructor text; SetText never changes it, so it can differ from Value afterwards.
  /// </summary>
  public string RawText;
  public bool Hidden;
  public string Alternate;
  public string Value;
  /// <summary>
  /// Cached length of Value, set by SetText. GetLength, CharAt-based scans and EndsWithSeparator
  /// read this instead of Value.Length, so it must match Value for their indexes to stay in range.
  /// </summary>
  public int Length;
  /// <summary>
  /// IsEmpty means something only while IsEmptyComputed is true.
  /// </summary>
  public bool IsEmpty;
  public bool IsEmptyComputed;
  /// <summary>
  /// Counts of break characters at the start and end of Value, kept by UpdateLineBreakCounts.
  /// </summary>
  public int LeadingBreaks;
  public int TrailingBreaks;

  /// <summary>
  /// The bounds are taken maxima first, then minima, the same order SetBounds uses.
  /// </summary>
  public TextToken(string text, double xMax, double yMax, double xMin, double yMin, string font, int color, string alternate)
    : base(Handle3.Default)
  {
    TextToken.InitializeToken(this, text, xMax, yMax, xMin, yMin, font, color, alternate);
  }

  /// <summary>
  /// Resets every field of the given token to its starting state. The token is passed in because
  /// the method is static.
  /// </summary>
  protected static void InitializeToken(TextToken token, string text, double xMax, double yMax, double xMin, double yMin, string font, int color, string alternate)
  {
    token.IsEmptyComputed = false;
    token.IsEmpty = false;
    token.Length = 0;
    IntervalNode.InitializeNode(token);
    token.RawText = text;
    // SetText derives Value, Length and both break counts from the same text, so RawText and Value
    // start out equal.
    token.SetText(text);
    token.Font = font;
    token.Alternate = alternate;
    token.SetBounds(xMax, yMax, xMin, yMin);
    token.Color = color;
    token.OriginX = 0.0;
    token.OriginY = 0.0;
    token.Hidden = false;
    token.SortIndex = -1;
    token.IsMarked = false;
  }

  /// <summary>
  /// Masks bits 24 to 31 of Color, so any value below 255 counts as transparent. E.g. 0x80FF0000
  /// gives 128, which is true; 0xFF000000 is negative as an int, but after the shift the mask still
  /// yields 255, which is false.
  /// </summary>
  public virtual bool HasTransparency() => (this.Color >> 24 & (int) byte.MaxValue) < (int) byte.MaxValue;

  public virtual void SetOriginX(double value) => this.OriginX = value;

  public virtual void SetOriginY(double value) => this.OriginY = value;

  public virtual void SetHidden(bool value) => this.Hidden = value;

  public virtual TextToken Self() => this;

  public virtual void SetBounds(double xMax, double yMax, double xMin, double yMin)
  {
    this.XMax = xMax;
    this.YMax = yMax;
    this.XMin = xMin;
    this.YMin = yMin;
  }

  public virtual string GetText() => this.Value;

  public virtual string CharAt(int index) => TextUtilities.GetCharAt(this.Value, index);

  public virtual int GetLength() => this.Length;

  /// <summary>
  /// On an empty token this passes index -1 to GetCharAt.
  /// </summary>
  public virtual bool EndsWithSeparator() => TextUtilities.IsSpecialToken(this.CharAt(this.GetLength() - 1));

  /// <summary>
  /// Keeps Value, Length, the break counts and the blank cache consistent. A null text throws a
  /// NullReferenceException at text.Length, after Value has already been set.
  /// </summary>
  public virtual string SetText(string text)
  {
    this.Value = text;
    this.IsEmptyComputed = false;
    this.Length = text.Length;
    this.UpdateLineBreakCounts();
    return text;
  }

  public virtual bool IsEquivalentTo(TextToken other)
  {
    // Compares YMin approximately, passing a 1.0 option to PixelMath, and then compares text
    // exactly; X position, font and colour are ignored.
    if (PixelMath.AreApproximatelyEqual(this.YMin, other.YMin, new OptionalValue<double>(1.0, true)))
      return this.GetText() == other.GetText();
    return false;
  }

  public virtual void UpdateLineBreakCounts()
  {
    this.LeadingBreaks = 0;
    string str = (string) null;
    // Counts leading characters that match any of three decoded strings and stops at the first
    // non-match. If every character matches, LeadingBreaks equals Length.
    for (int index = 0; index < this.GetLength(); ++index)
    {
      str = this.CharAt(index);
      if (str == StringDecoder2.GetString(1580706615) || str == StringDecoder2.GetString(1580709212) || str == StringDecoder2.GetString(1580691305))
        ++this.LeadingBreaks;
      else
        break;
    }
    this.TrailingBreaks = 0;
    // The trailing scan accepts only the first two of those strings, so the third counts at the
    // start but not at the end. A token made only of the first two counts fully both ways: three
    // such characters give 3 and 3.
    for (int index = 0; index < this.GetLength(); ++index)
    {
      str = this.CharAt(this.GetLength() - index - 1);
      if (str == StringDecoder2.GetString(1580706615) || str == StringDecoder2.GetString(1580709212))
        ++this.TrailingBreaks;
      else
        break;
    }
  }

  public virtual bool IsBlank()
  {
    // The result is computed once and cached; it is reset by InitializeToken, by SetText or by
    // setting the flag by id.
    if (!this.IsEmptyComputed)
    {
      // Runs Value through SplitText and Format(string.Empty) once for each of four decoded
      // strings, and reports blank when the final result equals string.Empty.
      this.IsEmpty = StringFunctions.SplitText(StringFunctions.SplitText(StringFunctions.SplitText(StringFunctions.SplitText(this.Value, StringDecoder2.GetString(1580706615)).Format(string.Empty), StringDecoder2.GetString(1580709212)).Format(string.Empty), StringDecoder2.GetString(1579425598)).Format(string.Empty), StringDecoder2.GetString(1579423403)).Format(string.Empty) == string.Empty;
      this.IsEmptyComputed = true;
    }
    return this.IsEmpty;
  }

  /// <summary>
  /// Builds a descriptive string from Font, XMax and YMax, RawText, Width and Height, Color,
  /// Alternate, both origins and Hidden, joined with decoded literals. RawText gets one of two
  /// wrappings, depending on TextSanitizer.IsReserved.
  /// </summary>
  public virtual string BuildSummary()
  {
    string summary = StringDecoder2.GetString(1579425585);
    summary = StringOps.Concat(summary, StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579425730), this.Font), StringDecoder2.GetString(1579421962)));
    string bounds = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579425761), TextUtilities.DoubleToText(this.XMax)), StringDecoder2.GetString(1579422070));
    summary = StringOps.Concat(summary, StringOps.Concat(StringOps.Concat(bounds, TextUtilities.DoubleToText(this.YMax)), StringDecoder2.GetString(1579425679)));
    string rawText = TextSanitizer.IsReserved(this.RawText)
      ? StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579425667), this.RawText), StringDecoder2.GetString(1579425701))
      : StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579425719), this.RawText), StringDecoder2.GetString(1579425350));
    summary = StringOps.Concat(summary, rawText);
    string size = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579425367), TextUtilities.DoubleToText(this.Width())), StringDecoder2.GetString(1579424775));
    summary = StringOps.Concat(summary, StringOps.Concat(StringOps.Concat(size, TextUtilities.DoubleToText(this.Height())), StringDecoder2.GetString(1579425679)));
    string color = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579422282), StringDecoder2.GetString(1579425407)), StringOps.ToText((object) this.Color));
    summary = StringOps.Concat(summary, StringOps.Concat(StringOps.Concat(color, StringDecoder2.GetString(1579421962)), StringDecoder2.GetString(1579422327)));
    summary = StringOps.Concat(summary, StringDecoder2.GetString(1579425308));
    string separator = StringDecoder2.GetString(1580880578);
    // A null Alternate is written as an empty string.
    string origin = StringOps.Concat(StringOps.Concat(StringOps.Concat(this.Alternate ?? string.Empty, separator), TextUtilities.DoubleToText(this.OriginX)), separator);
    origin = StringOps.Concat(StringOps.Concat(StringOps.Concat(origin, TextUtilities.DoubleToText(this.OriginY)), separator), TextEscaper.DescribeValue((object) this.Hidden));
    summary = StringOps.Concat(summary, origin);
    summary = StringOps.Concat(summary, StringDecoder2.GetString(1579425327));
    summary = StringOps.Concat(summary, StringDecoder2.GetString(1579425340));
    return summary;
  }

  /// <summary>
  /// Numeric write path by id. It stores the value in the matching field and truncates toward zero
  /// for int fields, so 3.9 becomes 3. These writes bypass SetText: setting Length here leaves
  /// Value, the break counts and the blank cache untouched.
  /// </summary>
  public override double GetDoubleWithFlag(
    string name,
    int id,
    double value,
    bool flag)
  {
    switch (id)
    {
      case 147188701:
        this.OriginY = value;
        return value;
      case 520590566:
        this.Length = (int) value;
        return value;
      case 738928180:
        this.TrailingBreaks = (int) value;
        return value;
      case 1119431485:
        this.OriginX = value;
        return value;
      case 1499629973:
        this.LeadingBreaks = (int) value;
        return value;
      case 1569317187:
        this.Color = (int) value;
        return value;
      default:
        return base.GetDoubleWithFlag(name, id, value, flag);
    }
  }

  /// <summary>
  /// Object write path by id; each case returns the input unchanged. Only 1155919697 goes through
  /// SetText and so refreshes Length, the break counts and the blank cache. 834174833 assigns Value
  /// alone and leaves those derived fields as they were.
  /// </summary>
  public override object SetObjectWithFlag(string name, int id, object value, bool flag)
  {
    switch (id)
    {
      case 4245327:
        this.Alternate = StringOps.ToText(value);
        return value;
      case 147188701:
        this.OriginY = (double) StringOps.ToDouble(value);
        return value;
      case 223425329:
        this.RawText = StringOps.ToText(value);
        return value;
      case 229321306:
        this.IsMarked = StringOps.ToBool(value);
        return value;
      case 437097456:
        // Writing true here makes IsBlank return whatever IsEmpty holds, without scanning Value.
        this.IsEmptyComputed = StringOps.ToBool(value);
        return value;
      case 520590566:
        this.Length = StringOps.ToInt(value);
        return value;
      case 623856602:
        this.Font = StringOps.ToText(value);
        return value;
      case 738928180:
        this.TrailingBreaks = StringOps.ToInt(value);
        return value;
      case 834174833:
        this.Value = StringOps.ToText(value);
        return value;
      case 1119431485:
        this.OriginX = (double) StringOps.ToDouble(value);
        return value;
      case 1155919697:
        this.SetText(StringOps.ToText(value));
        return value;
      case 1269229217:
        this.Hidden = StringOps.ToBool(value);
        return value;
      case 1499629973:
        this.LeadingBreaks = StringOps.ToInt(value);
        return value;
      case 1569317187:
        this.Color = StringOps.ToInt(value);
        return value;
      case 1876572813:
        this.IsEmpty = StringOps.ToBool(value);
        return value;
      default:
        return base.SetObjectWithFlag(name, id, value, flag);
    }
  }

  /// <summary>
  /// Read path by id. Field ids return the field, boxed. Three ids return computed results: text,
  /// length and blank. Every method id returns a TargetMethodBinding carrying this token, a decoded
  /// name and the same id, and each of those ids has a matching case in Invoke. The three flags are
  /// only forwarded to the base class.
  /// </summary>
  public override object GetFlags(
    string name,
    int id,
    bool first,
    bool second,
    bool third)
  {
    switch (id)
    {
      case 2225338:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579424092), 2225338);
      case 4245327:
        return (object) this.Alternate;
      case 20460283:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579424021), 20460283);
      case 137938092:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579425498), 137938092);
      case 143608744:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1580705015), 143608744);
      case 147188701:
        return (object) this.OriginY;
      case 223425329:
        return (object) this.RawText;
      case 229321306:
        return (object) this.IsMarked;
      case 337445660:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579422093), 337445660);
      case 425505247:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579424034), 425505247);
      case 437097456:
        return (object) this.IsEmptyComputed;
      case 510874828:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579424104), 510874828);
      case 520590566:
        return (object) this.Length;
      case 623856602:
        return (object) this.Font;
      case 664524946:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579424200), 664524946);
      case 738928180:
        return (object) this.TrailingBreaks;
      case 834174833:
        return (object) this.Value;
      case 869008031:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579424076), 869008031);
      case 1119431485:
        return (object) this.OriginX;
      case 1143175375:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579425469), 1143175375);
      case 1155919697:
        return (object) this.GetText();
      case 1269229217:
        return (object) this.Hidden;
      case 1402734854:
        return (object) this.GetLength();
      case 1499629973:
        return (object) this.LeadingBreaks;
      case 1504773667:
        return (object) this.IsBlank();
      case 1528543519:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579424114), 1528543519);
      case 1569317187:
        return (object) this.Color;
      case 1605068346:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579425480), 1605068346);
      case 1809856436:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579425414), 1809856436);
      case 1876572813:
        return (object) this.IsEmpty;
      case 2002741759:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579425430), 2002741759);
      case 2007595516:
        return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579425530), 2007595516);
      default:
        return base.GetFlags(name, id, first, second, third);
    }
  }

  /// <summary>
  /// 520590566 returns the stored Length field, while 1402734854 calls GetLength, which a subclass
  /// may override.
  /// </summary>
  public override double GetNumberWithFlags(string name, int id, bool first, bool second)
  {
    switch (id)
    {
      case 147188701:
        return this.OriginY;
      case 520590566:
        return (double) this.Length;
      case 738928180:
        return (double) this.TrailingBreaks;
      case 1119431485:
        return this.OriginX;
      case 1499629973:
        return (double) this.LeadingBreaks;
      case 1402734854:
        return (double) this.GetLength();
      case 1569317187:
        return (double) this.Color;
      default:
        return base.GetNumberWithFlags(name, id, first, second);
    }
  }

  /// <summary>
  /// Calls the method bound to the id, with arguments converted through StringOps; void methods
  /// return null. Arguments are read by position with no count check, so too few arguments throw
  /// IndexOutOfRangeException. For 2007595516, an args[0] that is not a TextToken throws
  /// InvalidCastException.
  /// </summary>
  public override object Invoke(string name, int id, object[] args)
  {
    switch (id)
    {
      case 2225338:
        this.SetBounds((double) StringOps.ToDouble(args[0]), (double) StringOps.ToDouble(args[1]), (double) StringOps.ToDouble(args[2]), (double) StringOps.ToDouble(args[3]));
        return null;
      case 20460283:
        this.SetOriginY((double) StringOps.ToDouble(args[0]));
        return null;
      case 137938092:
        this.UpdateLineBreakCounts();
        return null;
      case 143608744:
        return (object) this.GetText();
      case 337445660:
        return (object) this.BuildSummary();
      case 425505247:
        this.SetOriginX((double) StringOps.ToDouble(args[0]));
        return null;
      case 510874828:
        return (object) this.Self();
      case 664524946:
        return (object) this.HasTransparency();
      case 869008031:
        return (object) this.CharAt(StringOps.ToInt(args[0]));
      case 1143175375:
        return (object) this.GetLength();
      case 1528543519:
        this.SetHidden(StringOps.ToBool(args[0]));
        return null;
      case 1605068346:
        return (object) this.IsBlank();
      case 1809856436:
        return (object) this.SetText(StringOps.ToText(args[0]));
      case 2002741759:
        return (object) this.EndsWithSeparator();
      case 2007595516:
        return (object) this.IsEquivalentTo((TextToken) args[0]);
      default:
        return base.Invoke(name, id, args);
    }
  }

  /// <summary>
  /// Appends seventeen decoded names before the base class adds its own.
  /// </summary>
  public override void SetHandler(DynamicArray<string> names)
  {
    names.Add(StringDecoder2.GetString(1579424214));
    names.Add(StringDecoder2.GetString(1579424141));
    names.Add(StringDecoder2.GetString(1579424171));
    names.Add(StringDecoder2.GetString(1579424177));
    names.Add(StringDecoder2.GetString(1580380775));
    names.Add(StringDecoder2.GetString(1580726757));
    names.Add(StringDecoder2.GetString(1580704460));
    names.Add(StringDecoder2.GetString(1580445476));
    names.Add(StringDecoder2.GetString(1580725621));
    names.Add(StringDecoder2.GetString(1579423815));
    names.Add(StringDecoder2.GetString(1580350018));
    names.Add(StringDecoder2.GetString(1579423853));
    names.Add(StringDecoder2.GetString(1580571882));
    names.Add(StringDecoder2.GetString(1580723133));
    names.Add(StringDecoder2.GetString(1579423871));
    names.Add(StringDecoder2.GetString(1579423753));
    names.Add(StringDecoder2.GetString(1579423765));
    base.SetHandler(names);
  }
}
