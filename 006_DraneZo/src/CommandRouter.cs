/*
 * Routes named entries to setters on a shared settings object, reading each value from the current
 * node through the base reader's helpers. Process narrows a name by its length, then by one
 * character where several names share a length, and finally confirms it with a full comparison
 * before calling the matching setter. Integer entries go through ReadInt, two entries take a
 * floating value from GetNode, and table entries take an offset array that leaves the settings
 * unchanged when it comes back null. Names with no match are ignored, so input is never rejected
 * here.
 */
using System;

#nullable enable

internal sealed class CommandRouter : ReaderBase
{
  private ItemCountGate countGate;
  private CodecSettings settings;

  public CommandRouter(IDocumentPartFactory factory, CodecSettings settings)
    : base(factory)
  {
    this.settings = settings;
    // The gate wraps the node that the base class returns, so it can only be built once the base
    // constructor has run.
    this.countGate = new ItemCountGate(this.GetNode());
    this.Initialize();
  }

  private void Initialize()
  {
  }

  /// <summary>
  /// A null name, or any name that fails the final full comparison, returns without changing the
  /// settings.
  /// </summary>
  public override void Process(string name, SequenceCursor attributeParser)
  {
    if (name == null)
      return;
    switch (name.Length)
    {
      // Five-character names differ at their fourth character, index 3, so that character picks
      // the only candidate worth comparing.
      case 5:
        switch (name[3])
        {
          case 'H':
            if (!(name == StringDecoder2.GetString(1580572408)))
              return;
            this.SetTextOption();
            return;
          case 'V':
            if (!(name == StringDecoder2.GetString(1580572300)))
              return;
            this.SetImageOption();
            return;
          case 'r':
            if (!(name == StringDecoder2.GetString(1580572288)))
              return;
            this.SetColorOption();
            return;
          default:
            return;
        }
      // These lengths have no handler; breaking out of the switch leaves every setting untouched.
      case 6:
      case 7:
      case 12:
      case 14:
        break;
      case 8:
        if (!(name == StringDecoder2.GetString(1580570920)))
          return;
        this.SetMargins();
        break;
      // Nine-character names differ only at their last character, index 8.
      case 9:
        switch (name[8])
        {
          case 'H':
            if (!(name == StringDecoder2.GetString(1580571000)))
              return;
            this.ApplyMediaSelection();
            return;
          case 'V':
            if (!(name == StringDecoder2.GetString(1580570888)))
              return;
            this.ApplyTrayFilter();
            return;
          case 'd':
            if (!(name == StringDecoder2.GetString(1580570904)))
              return;
            this.SetFlag();
            return;
          case 'e':
            if (!(name == StringDecoder2.GetString(1580570968)))
              return;
            this.SetDocumentTitle();
            return;
          case 't':
            if (!(name == StringDecoder2.GetString(1580570984)))
              return;
            this.SetPaperSize();
            return;
          default:
            return;
        }
      // Ten- and thirteen-character names differ at their first character.
      case 10:
        switch (name[0])
        {
          case 'B':
            if (!(name == StringDecoder2.GetString(1580572199)))
              return;
            this.ApplyPageSelection();
            return;
          case 'O':
            if (!(name == StringDecoder2.GetString(1580572214)))
              return;
            this.ApplyRangeSelection();
            return;
          default:
            return;
        }
      case 11:
        if (!(name == StringDecoder2.GetString(1580572353)))
          return;
        this.ApplyDuplexSelection();
        break;
      case 13:
        switch (name[0])
        {
          case 'L':
            if (!(name == StringDecoder2.GetString(1580570956)))
              return;
            this.SetQuality();
            return;
          case 'd':
            if (!(name == StringDecoder2.GetString(1580572308)))
              return;
            this.SetScaleOption();
            return;
          case 'n':
            if (!(name == StringDecoder2.GetString(1580572320)))
              return;
            this.SetOrientation();
            return;
          default:
            return;
        }
      case 15:
        if (!(name == StringDecoder2.GetString(1580570937)))
          return;
        this.SetUserName();
        break;
      case 16:
        if (!(name == StringDecoder2.GetString(1580572371)))
          return;
        this.ApplyCopySelection();
        break;
      case 17:
        if (!(name == StringDecoder2.GetString(1580571079)))
          return;
        this.SetBorder();
        break;
      default:
        return;
    }
  }

  /// <summary>
  /// Every table setter follows this pattern: a null offset array leaves the stored table exactly
  /// as it was.
  /// </summary>
  public void ApplyPageSelection()
  {
    int[] numArray = this.ReadCumulativeOffsets();
    if (numArray == null)
      return;
    this.settings.SetFirstTable(numArray);
  }

  public void ApplyRangeSelection()
  {
    int[] numArray = this.ReadCumulativeOffsets();
    if (numArray == null)
      return;
    this.settings.SetSecondTable(numArray);
  }

  public void ApplyDuplexSelection()
  {
    int[] numArray = this.ReadCumulativeOffsets();
    if (numArray == null)
      return;
    this.settings.SetThirdTable(numArray);
  }

  public void ApplyCopySelection()
  {
    int[] numArray = this.ReadCumulativeOffsets();
    if (numArray == null)
      return;
    this.settings.SetFourthTable(numArray);
  }

  public void SetTextOption()
  {
    this.settings.SetMaxDepth(this.ReadInt());
  }

  public void SetImageOption()
  {
    this.settings.SetLimit(this.ReadInt());
  }

  public void SetColorOption()
  {
    this.settings.SetTicks(this.ReadInt());
  }

  public void SetScaleOption()
  {
    this.settings.SetWidth(this.ReadInt());
  }

  public void SetOrientation()
  {
    this.settings.SetHeight(this.ReadInt());
  }

  /// <summary>
  /// Unlike most entries, this one reads a floating value from the current node instead of an
  /// integer.
  /// </summary>
  public void SetDocumentTitle()
  {
    this.settings.SetRatio(this.GetNode().ToDouble());
  }

  public void SetPaperSize()
  {
    this.settings.SetDepth(this.ReadInt());
  }

  public void SetMargins()
  {
    this.settings.SetMinDepth(this.ReadInt());
  }

  public void ApplyMediaSelection()
  {
    int[] numArray = this.ReadCumulativeOffsets();
    if (numArray == null)
      return;
    this.settings.SetFifthTable(numArray);
  }

  public void ApplyTrayFilter()
  {
    int[] numArray = this.ReadCumulativeOffsets();
    if (numArray == null)
      return;
    this.settings.SetSixthTable(numArray);
  }

  public void SetFlag()
  {
    // Convert.ToBoolean maps 0 to false and any other integer to true, so both 1 and 2 enable the
    // flag.
    this.settings.SetEnabled(System.Convert.ToBoolean(this.ReadInt()));
  }

  public void SetQuality()
  {
    this.settings.SetCount(this.ReadInt());
  }

  /// <summary>
  /// This entry also takes a floating value from the node rather than an integer.
  /// </summary>
  public void SetUserName()
  {
    this.settings.SetTolerance(this.GetNode().ToDouble());
  }

  public void SetBorder()
  {
    this.settings.SetIndex(this.ReadInt());
  }
}
