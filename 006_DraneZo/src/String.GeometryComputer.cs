/*
 * Reads an XML text-body description through an XmlCursor and builds a LayoutRenderer from it.
 * Resolve checks the root element and dispatches each child to a private reader. Those readers
 * nest: the text body holds paragraphs, list levels and body properties, and a paragraph holds
 * runs, fields, empty elements and paragraph properties. Every reader reads its attributes first,
 * matching local names against decoded string constants, then walks its child elements and skips
 * any it does not handle. All readers share the cursor and renderer kept in fields, so they work
 * only after Resolve has set them. Fill, outline, highlight and palette parsing go to helper
 * readers that are created on first use.
 */
using System;

/// <summary>
/// Keeps per-call parse state in instance fields, so each Resolve call replaces the state left by
/// the previous one.
/// </summary>
internal sealed class PropertiesReader : IResolver3
{
  /// <summary>
  /// Helper for highlight children, created by GetRunReader on first use; always read it through
  /// that getter, not this field.
  /// </summary>
  private IAssetResolver runReader;

  private IXmlNodeFactory paragraphReader;

  private ITableReader tableReader;

  /// <summary>
  /// Current read position, shared by every private reader. Resolve sets it, and each reader moves
  /// it forward as it consumes attributes and elements.
  /// </summary>
  private XmlCursor cursor;

  /// <summary>
  /// Renderer being filled by the current Resolve call; ReadTextBody writes paragraphs, list style
  /// and body properties into its draw state.
  /// </summary>
  private LayoutRenderer renderer;

  /// <summary>
  /// Palette reader used by Resolve; the getter creates a StyleReader if none was injected through
  /// SetSettingsReader.
  /// </summary>
  private IFactory settingsReader;

  public LayoutRenderer Resolve(XmlCursor source)
  {
    // The cursor must be stored before any helper runs, because every private reader reads
    // this.cursor rather than taking it as a parameter.
    this.cursor = source;
    // Returns null without touching the renderer field when the current element is not the
    // expected root, so callers must handle a null result.
    if (source.GetLocalName() != StringDecoder2.DecodeString(1580862496)) {
      return null;
    }
    // A new renderer is made for each call, so nothing from an earlier parse carries over into
    // this result.
    this.renderer = new LayoutRenderer();
    // Visits each child of the root element in turn; the loop ends when FindElement reports no
    // further child inside the element named by the decoded root name.
    while (source.FindElement(StringDecoder2.DecodeString(1580862496)))
    {
      string name = source.GetLocalName();
      // Three child names are recognised: one starts the text-body reader, one only sets the
      // refresh flag, and one passes the cursor to the settings reader for a palette. Every other
      // child is skipped, so the cursor still moves past it.
      if (name == StringDecoder2.DecodeString(1580864790))
        this.ReadTextBody();
      else if (name == StringDecoder2.DecodeString(1580864805))
        this.renderer.SetNeedsRefresh(true);
      else if (name == StringDecoder2.DecodeString(1580274906))
        this.renderer.SetPalette(this.GetSettingsReader().ReadBasic(this.cursor));
      else
        source.SkipElement();
    }
    // Returned even when the root had no recognised children; in that case it is an empty
    // renderer, not null.
    return this.renderer;
  }

  /// <summary>
  /// Walks the children of the text-body element. Paragraphs are appended to the draw state in
  /// document order, so paragraph order in the output matches the order in the XML.
  /// </summary>
  private void ReadTextBody()
  {
    while (this.cursor.FindElement(StringDecoder2.DecodeString(1580864790)))
    {
      string name = this.cursor.GetLocalName();
      // List-style and body-property children are read into objects the draw state already owns,
      // so those readers fill them in place instead of returning new objects.
      if (name == StringDecoder2.DecodeString(1580716535))
        this.renderer.GetDrawState().AddParagraph(this.ReadParagraph());
      else if (name == StringDecoder2.DecodeString(1580864821))
        this.ReadListStyle(this.renderer.GetDrawState().GetListStyle());
      else if (name == StringDecoder2.DecodeString(1580864970))
        this.ReadBodyProperties(this.renderer.GetDrawState().GetBodyProperties());
      else
        this.cursor.SkipElement();
    }
  }

  /// <summary>
  /// Fills a caller-owned RunContext in place. Attributes are read first, then the child elements
  /// of the same element are walked.
  /// </summary>
  private void ReadBodyProperties(RunContext properties)
  {
    // Each pass moves to the next attribute that is not a namespace declaration; during this loop
    // GetLocalName returns the attribute's name and the Get…Value calls return its value.
    while (this.cursor.HasNonNamespaceAttribute())
    {
      string name = this.cursor.GetLocalName();
      if (name == StringDecoder2.DecodeString(1580717771))
        properties.Formatter(this.ReadTabLeaderKind());
      else if (name == StringDecoder2.DecodeString(1580865014))
        properties.IsEnabled(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580864902))
        properties.Log().SetBottom(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580864923))
        properties.Log().SetLeft(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580864940))
        properties.Log().SetTop(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580864929))
        properties.Log().SetRight(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580864954))
        properties.IsClosed(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580864584))
        properties.IsLocked(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580864612))
        properties.Buffer(new Angle2(this.cursor.GetValueDouble()));
      else if (name == StringDecoder2.DecodeString(1580864985))
        properties.Depth(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580865004))
        properties.Policy(this.cursor.GetBoolValue() ? OnOffState.On : OnOffState.Off);
      else if (name == StringDecoder2.DecodeString(1580864995))
        properties.Retries(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580864602))
        properties.IsPaused(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580864638))
        properties.IsReady(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580864519))
        properties.Queue(this.ReadHorizontalOverflow());
      else if (name == StringDecoder2.DecodeString(1580409004))
        properties.IsVerbose(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580716412))
        properties.Mapper(this.ReadVerticalAlignKind());
      else if (name == StringDecoder2.DecodeString(1580864528))
        properties.Resolver(this.ReadVerticalOverflow());
      else if (name == StringDecoder2.DecodeString(1580719670))
        properties.Mode(this.ReadWrapMode());
    }
    // Child elements come after all attributes have been consumed, so this loop has to follow the
    // attribute loop.
    while (this.cursor.FindElement(StringDecoder2.DecodeString(1580864970)))
    {
      string name = this.cursor.GetLocalName();
      // The listed child names and any other name all end in SkipElement, so body-property
      // children move the cursor past themselves but store nothing.
      if (name == StringDecoder2.DecodeString(1580864720)
          || name == StringDecoder2.DecodeString(1580864704)
          || name == StringDecoder2.DecodeString(1580864738)
          || name == StringDecoder2.DecodeString(1580861591)
          || name == StringDecoder2.DecodeString(1580862277)
          || name == StringDecoder2.DecodeString(1580864573)
          || name == StringDecoder2.DecodeString(1580275005)
          || name == StringDecoder2.DecodeString(1580864560))
        this.cursor.SkipElement();
      else
        this.cursor.SkipElement();
    }
  }

  /// <summary>
  /// Value matching in the small enum readers is exact string equality, tested in order, and the
  /// first match wins. When no value matches, this reader returns Square.
  /// </summary>
  private BoolFlag ReadWrapMode()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580699529))
      return BoolFlag.None;
    if (value == StringDecoder2.DecodeString(1580454560))
      return BoolFlag.Square;
    return BoolFlag.Square;
  }

  /// <summary>
  /// Overflow is the fallback result here, so a missing or unknown value behaves the same as the
  /// first listed value.
  /// </summary>
  private UnderlineKind ReadVerticalOverflow()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580725924))
      return UnderlineKind.Overflow;
    if (value == StringDecoder2.DecodeString(1580726051))
      return UnderlineKind.Clip;
    if (value == StringDecoder2.DecodeString(1580566122))
      return UnderlineKind.Ellipsis;
    return UnderlineKind.Overflow;
  }

  /// <summary>
  /// The second comparison reuses the decoded constant 1580716412, which ReadBodyProperties also
  /// uses as an attribute name. Horizontal is the fallback.
  /// </summary>
  private VerticalAlignKind ReadVerticalAlignKind()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580862997))
      return VerticalAlignKind.Horizontal;
    if (value == StringDecoder2.DecodeString(1580716412))
      return VerticalAlignKind.Vertical;
    if (value == StringDecoder2.DecodeString(1580864653))
      return VerticalAlignKind.Vertical270;
    if (value == StringDecoder2.DecodeString(1580864643))
      return VerticalAlignKind.WordArtVertical;
    if (value == StringDecoder2.DecodeString(1580864685))
      return VerticalAlignKind.EastAsianVertical;
    if (value == StringDecoder2.DecodeString(1580864672))
      return VerticalAlignKind.MongolianVertical;
    if (value == StringDecoder2.DecodeString(1580865356))
      return VerticalAlignKind.WordArtVerticalRightToLeft;
    return VerticalAlignKind.Horizontal;
  }

  /// <summary>
  /// Uses the same two decoded values as ReadVerticalOverflow but maps them to StyleKind, falling
  /// back to Overflow.
  /// </summary>
  private StyleKind ReadHorizontalOverflow()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580725924))
      return StyleKind.Overflow;
    if (value == StringDecoder2.DecodeString(1580726051))
      return StyleKind.Clip;
    return StyleKind.Overflow;
  }

  /// <summary>
  /// Five decoded values map to TabLeaderKind members; any other value gives Top.
  /// </summary>
  private TabLeaderKind ReadTabLeaderKind()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580719090))
      return TabLeaderKind.Top;
    if (value == StringDecoder2.DecodeString(1580272474))
      return TabLeaderKind.Center;
    if (value == StringDecoder2.DecodeString(1580711592))
      return TabLeaderKind.Bottom;
    if (value == StringDecoder2.DecodeString(1580469894))
      return TabLeaderKind.Justified;
    if (value == StringDecoder2.DecodeString(1580865371))
      return TabLeaderKind.Distributed;
    return TabLeaderKind.Top;
  }

  /// <summary>
  /// Each recognised child name selects one fixed level object in the SignalBank: GetSink first,
  /// then the first through ninth nodes. Every level is filled by the same paragraph-properties
  /// reader. A repeated child name reads into the same level object again, so attributes it sets
  /// later overwrite earlier ones.
  /// </summary>
  private void ReadListStyle(SignalBank levels)
  {
    while (this.cursor.FindElement(StringDecoder2.DecodeString(1580864821)))
    {
      string name = this.cursor.GetLocalName();
      if (name == StringDecoder2.DecodeString(1580865388))
        this.ReadParagraphProperties(levels.GetSink());
      else if (name == StringDecoder2.DecodeString(1580865379))
        this.ReadParagraphProperties(levels.GetFirstNode());
      else if (name == StringDecoder2.DecodeString(1580865393))
        this.ReadParagraphProperties(levels.GetSecondNode());
      else if (name == StringDecoder2.DecodeString(1580865287))
        this.ReadParagraphProperties(levels.GetThirdNode());
      else if (name == StringDecoder2.DecodeString(1580865301))
        this.ReadParagraphProperties(levels.GetFourthNode());
      else if (name == StringDecoder2.DecodeString(1580865323))
        this.ReadParagraphProperties(levels.GetFifthNode());
      else if (name == StringDecoder2.DecodeString(1580865337))
        this.ReadParagraphProperties(levels.GetSixthNode());
      else if (name == StringDecoder2.DecodeString(1580865487))
        this.ReadParagraphProperties(levels.GetSeventhNode());
      else if (name == StringDecoder2.DecodeString(1580865501))
        this.ReadParagraphProperties(levels.GetEighthNode());
      else if (name == StringDecoder2.DecodeString(1580865491))
        this.ReadParagraphProperties(levels.GetNinthNode());
      else
        this.cursor.SkipElement();
    }
  }

  /// <summary>
  /// Builds a new paragraph for each call. Content children are attached in document order, while a
  /// paragraph-properties child writes into the paragraph's registry and is not attached.
  /// </summary>
  private ComponentHost3 ReadParagraph()
  {
    ComponentHost3 paragraph = new ComponentHost3();
    while (this.cursor.FindElement(StringDecoder2.DecodeString(1580716535)))
    {
      string name = this.cursor.GetLocalName();
      // Attach receives the results of four readers (cell borders, export context, text run and
      // empty element), so a paragraph's attached content can mix these kinds in any order.
      if (name == StringDecoder2.DecodeString(1580726288))
        paragraph.Attach(this.ReadCellBorders());
      else if (name == StringDecoder2.DecodeString(1580865505))
        paragraph.Attach(this.ReadExportContext());
      else if (name == StringDecoder2.DecodeString(1580717644))
        paragraph.Attach(this.ReadTextRun());
      else if (name == StringDecoder2.DecodeString(1580711584))
        paragraph.Attach(this.ReadEmptyElement());
      else if (name == StringDecoder2.DecodeString(1580672459))
        this.ReadParagraphProperties(paragraph.GetRegistry());
      else if (name == StringDecoder2.DecodeString(1580865531))
        this.cursor.SkipElement();
      else
        this.cursor.SkipElement();
    }
    return paragraph;
  }

  /// <summary>
  /// Creates the element first and then skips the whole source element, so nothing inside it,
  /// neither attributes nor children, is read.
  /// </summary>
  private EmptyElement3 ReadEmptyElement()
  {
    EmptyElement3 element = new EmptyElement3();
    this.cursor.SkipElement();
    return element;
  }

  /// <summary>
  /// Reads a run element; its text children are appended to the run's text rather than replacing
  /// it.
  /// </summary>
  private TextContainer ReadTextRun()
  {
    TextContainer run = new TextContainer();
    while (this.cursor.FindElement(StringDecoder2.DecodeString(1580717644)))
    {
      string name = this.cursor.GetLocalName();
      // Concatenation keeps every text piece. For example, two text children "ab" and "c" give
      // "abc". If GetText starts out null, C# string concatenation treats null as empty, so the
      // first piece is stored unchanged.
      if (name == StringDecoder2.DecodeString(1580719090))
        run.SetText(run.GetText() + this.cursor.ReadText());
      else if (name == StringDecoder2.DecodeString(1580672477))
        this.ReadRunProperties(run.GetOwner());
      else
        this.cursor.SkipElement();
    }
    return run;
  }

  /// <summary>
  /// Fills a caller-owned RunProperties in place, reading attributes first and then child elements.
  /// </summary>
  private void ReadRunProperties(RunProperties properties)
  {
    // The element name has to be captured before the attribute loop, because inside that loop
    // GetLocalName returns attribute names. The saved name later bounds the child loop.
    string elementName = this.cursor.GetLocalName();
    while (this.cursor.HasNonNamespaceAttribute())
    {
      string name = this.cursor.GetLocalName();
      if (name == StringDecoder2.DecodeString(1580865418))
        properties.SetAlternativeLanguage(this.cursor.GetValue());
      else if (name == "b")
        properties.SetBold(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580696434))
        properties.SetBaseline(new ScaledCoordinate(this.cursor.GetValueDouble()));
      else if (name == StringDecoder2.DecodeString(1580865470))
        properties.SetBookmarkLinkTarget(this.cursor.GetValue());
      else if (name == StringDecoder2.DecodeString(1580917616))
        properties.SetCapitalization(this.ReadExpansionMode());
      else if (name == StringDecoder2.DecodeString(1580865098))
        properties.SetIsDirty(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580865456))
        properties.SetHasSpellingError(this.cursor.GetBoolValue());
      else if (name == "i")
        properties.SetItalics(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580674452))
        properties.SetKerning(new OrdinalValue(this.cursor.GetValueInt()));
      else if (name == StringDecoder2.DecodeString(1580865432))
        properties.SetKumimoji(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580674059))
        properties.SetLanguage(this.cursor.GetValue());
      else if (name == StringDecoder2.DecodeString(1580674531))
        properties.SetNoProofing(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580865106))
        properties.SetNormalizeHeights(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580865449))
        properties.SetSmartTagsClean(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580865118))
        properties.SetSmartTagId(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580860252))
        properties.SetSpacing(new OrdinalValue(this.cursor.GetValueInt()));
      else if (name == StringDecoder2.DecodeString(1580674343))
        properties.SetStrikethrough(this.ReadQuoteStyle());
      else if (name == StringDecoder2.DecodeString(1580719172))
        properties.SetFontSize(new OrdinalValue(this.cursor.GetValueInt()));
      else if (name == "u")
        properties.SetUnderline(this.ReadUnderlineStyle());
    }
    // Walks the children of the element whose name was saved on entry, so the same reader works
    // for any run-properties element name.
    while (this.cursor.FindElement(elementName))
    {
      string name = this.cursor.GetLocalName();
      // Any of these six child names goes to the paragraph reader's CreateNode, and its result
      // becomes the fill. If several appear, the last one read is kept.
      if (name == StringDecoder2.DecodeString(1580274837)
          || name == StringDecoder2.DecodeString(1580863462)
          || name == StringDecoder2.DecodeString(1580863384)
          || name == StringDecoder2.DecodeString(1580863479)
          || name == StringDecoder2.DecodeString(1580863365)
          || name == StringDecoder2.DecodeString(1580863401))
      {
        properties.SetFill(this.GetParagraphReader().CreateNode(this.cursor));
      }
      else if (name == StringDecoder2.DecodeString(1580631209))
      {
        // Outline parsing is handed to the table reader, which reads from the shared cursor
        // starting at the current element.
        properties.SetOutline(this.GetTableReader().ParseDocument(this.cursor));
      }
      else if (name == StringDecoder2.DecodeString(1580674466))
      {
        // Walks the highlight element's own children and resolves each one. SetHighlightColor runs
        // once per child, so the last child's colour is the one kept.
        while (this.cursor.FindElement(StringDecoder2.DecodeString(1580674466)))
          properties.SetHighlightColor(this.GetRunReader().Resolve(this.cursor));
      }
      else if (name == StringDecoder2.DecodeString(1580719262))
      {
        // ReadTextualConfig returns the instance it was given, so casting back to the type just
        // created always succeeds. The same pattern follows for the other three font setters.
        properties.SetComplexScriptFont((ComplexScriptFontFace) this.ReadTextualConfig(new ComplexScriptFontFace()));
      }
      else if (name == StringDecoder2.DecodeString(1580865139))
      {
        properties.SetEastAsianFont((EastAsianFontFace) this.ReadTextualConfig(new EastAsianFontFace()));
      }
      else if (name == StringDecoder2.DecodeString(1580671842))
      {
        // The symbol-font setter receives a ShadingProperties instance filled by the same
        // attribute reader.
        properties.SetSymbolFont((ShadingProperties) this.ReadTextualConfig(new ShadingProperties()));
      }
      else if (name == StringDecoder2.DecodeString(1580865052))
      {
        properties.SetLatinFont((LatinFontFace) this.ReadTextualConfig(new LatinFontFace()));
      }
      else if (name == StringDecoder2.DecodeString(1580865149)
          || name == StringDecoder2.DecodeString(1580275005)
          || name == StringDecoder2.DecodeString(1580861605)
          || name == StringDecoder2.DecodeString(1580861621)
          || name == StringDecoder2.DecodeString(1580674161)
          || name == StringDecoder2.DecodeString(1580865034)
          || name == StringDecoder2.DecodeString(1580865040)
          || name == StringDecoder2.DecodeString(1580865060)
          || name == StringDecoder2.DecodeString(1580865080)
          || name == StringDecoder2.DecodeString(1580865227))
      {
        this.cursor.SkipElement();
      }
      else
      {
        this.cursor.SkipElement();
      }
    }
  }

  /// <summary>
  /// Eighteen decoded values map to UnderlineStyle members; an unmatched value gives None. One
  /// constant, 1580699529, is the same value that selects None in ReadWrapMode and
  /// ReadExpansionMode.
  /// </summary>
  private UnderlineStyle ReadUnderlineStyle()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580699529))
      return UnderlineStyle.None;
    if (value == StringDecoder2.DecodeString(1580300899))
      return UnderlineStyle.Words;
    if (value == StringDecoder2.DecodeString(1580860278))
      return UnderlineStyle.Single;
    if (value == StringDecoder2.DecodeString(1580862041))
      return UnderlineStyle.Double;
    if (value == StringDecoder2.DecodeString(1580669341))
      return UnderlineStyle.Heavy;
    if (value == StringDecoder2.DecodeString(1580722214))
      return UnderlineStyle.Dotted;
    if (value == StringDecoder2.DecodeString(1580300919))
      return UnderlineStyle.HeavyDotted;
    if (value == StringDecoder2.DecodeString(1580411725))
      return UnderlineStyle.Dashed;
    if (value == StringDecoder2.DecodeString(1580865238))
      return UnderlineStyle.HeavyDashed;
    if (value == StringDecoder2.DecodeString(1580300819))
      return UnderlineStyle.LongDashed;
    if (value == StringDecoder2.DecodeString(1580300832))
      return UnderlineStyle.HeavyLongDashed;
    if (value == StringDecoder2.DecodeString(1580274463))
      return UnderlineStyle.DotDash;
    if (value == StringDecoder2.DecodeString(1580865268))
      return UnderlineStyle.HeavyDotDash;
    if (value == StringDecoder2.DecodeString(1580274477))
      return UnderlineStyle.DotDotDash;
    if (value == StringDecoder2.DecodeString(1580865153))
      return UnderlineStyle.HeavyDotDotDash;
    if (value == StringDecoder2.DecodeString(1580410121))
      return UnderlineStyle.Wavy;
    if (value == StringDecoder2.DecodeString(1580301031))
      return UnderlineStyle.HeavyWavy;
    if (value == StringDecoder2.DecodeString(1580865254))
      return UnderlineStyle.DoubleWavy;
    return UnderlineStyle.None;
  }

  /// <summary>
  /// Reads attributes only. Up to four recognised names set weight, priority, name and description
  /// on the given config, which is then returned to the caller for casting.
  /// </summary>
  private TextualConfig ReadTextualConfig(TextualConfig config)
  {
    while (this.cursor.HasNonNamespaceAttribute())
      {
        string name = this.cursor.GetLocalName();
        if (name == StringDecoder2.DecodeString(1580725533))
          config.SetWeight(this.cursor.GetValueInt());
        else if (name == StringDecoder2.DecodeString(1580865186))
          config.SetPriority(this.cursor.GetValueInt());
        else if (name == StringDecoder2.DecodeString(1580865199))
          config.SetName(this.cursor.GetValue());
        else if (name == StringDecoder2.DecodeString(1580919018))
          config.SetDescription(this.cursor.GetValue());
      }
    return config;
  }

  /// <summary>
  /// Three decoded values map to No, Single or Double; any other value gives No.
  /// </summary>
  private QuoteStyle ReadQuoteStyle()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580863820))
      return QuoteStyle.No;
    if (value == StringDecoder2.DecodeString(1580860246))
      return QuoteStyle.Single;
    if (value == StringDecoder2.DecodeString(1580860262))
      return QuoteStyle.Double;
    return QuoteStyle.No;
  }

  /// <summary>
  /// Maps a value to None, Small or All; an unmatched value gives None.
  /// </summary>
  private ExpansionMode ReadExpansionMode()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580699529))
      return ExpansionMode.None;
    if (value == StringDecoder2.DecodeString(1580657278))
      return ExpansionMode.Small;
    if (value == StringDecoder2.DecodeString(1580467970))
      return ExpansionMode.All;
    return ExpansionMode.None;
  }

  /// <summary>
  /// Reads a field element. Its two attributes are looked up by name before any children are
  /// visited.
  /// </summary>
  private ExportContext2 ReadExportContext()
  {
    ExportContext2 field = new ExportContext2();
    // Both lookups supply defaults, so a missing identifier gives Guid.Empty and a missing note
    // gives an empty string.
    field.SetId(this.cursor.GetAttributeGuid(StringDecoder2.DecodeString(1580718051), Guid.Empty));
    field.SetNote(this.cursor.GetAttributeValue(StringDecoder2.DecodeString(1580698809), string.Empty));
    while (this.cursor.FindElement(StringDecoder2.DecodeString(1580865505)))
    {
      string name = this.cursor.GetLocalName();
      // Label text is built up the same way as run text, each text child appended to what is
      // already there. Run properties and paragraph properties go to objects the field already
      // owns.
      if (name == StringDecoder2.DecodeString(1580719090))
        field.SetLabel(field.GetLabel() + this.cursor.ReadText());
      else if (name == StringDecoder2.DecodeString(1580672477))
        this.ReadRunProperties(field.GetOwner());
      else if (name == StringDecoder2.DecodeString(1580672459))
        this.ReadParagraphProperties(field.GetDetails());
      else
        this.cursor.SkipElement();
    }
    return field;
  }

  /// <summary>
  /// Fills a caller-owned ParagraphProperties in place. Both the list-style levels and paragraph or
  /// field property elements call it.
  /// </summary>
  private void ReadParagraphProperties(ParagraphProperties properties)
  {
    // Saved before the attributes are read, because GetLocalName returns attribute names while the
    // attribute loop runs.
    string elementName = this.cursor.GetLocalName();
    while (this.cursor.HasNonNamespaceAttribute())
    {
      string name = this.cursor.GetLocalName();
      if (name == StringDecoder2.DecodeString(1580274958))
        properties.SetAlignment(this.ReadTextAlignment());
      else if (name == StringDecoder2.DecodeString(1580863753))
        properties.SetEastAsianLineBreak(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580863851))
        properties.SetDefaultTabSize(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580863864))
        properties.SetFontAlignment(this.ReadVerticalAnchor());
      else if (name == StringDecoder2.DecodeString(1580693881))
        properties.SetTextIndentation(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580863775))
        properties.SetHangingPunctuation(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580863784))
        properties.SetLatinLineBreak(this.cursor.GetBoolValue());
      else if (name == StringDecoder2.DecodeString(1580716366))
        properties.SetIndentLevel(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580863837))
        properties.SetLeftMargin(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580863830))
        properties.SetRightMargin(this.cursor.GetValueInt());
      else if (name == StringDecoder2.DecodeString(1580674161))
        properties.SetRightToLeft(this.cursor.GetBoolValue());
    }
    // Walks the children of the element name saved on entry, after all attributes have been read.
    while (this.cursor.FindElement(elementName))
    {
      string name = this.cursor.GetLocalName();
      if (name == StringDecoder2.DecodeString(1580863803))
      {
        // Tab-stop data is read by the run-properties reader into the object returned by
        // GetTabStops.
        this.ReadRunProperties(properties.GetTabStops());
      }
      else if (name == StringDecoder2.DecodeString(1580863910))
      {
        // Line spacing, space after and space before all come from ReadMetric. Its result may be
        // null when the child holds no usable value, and that null is stored as well.
        properties.SetLineSpacing(this.ReadMetric());
      }
      else if (name == StringDecoder2.DecodeString(1580863950))
      {
        properties.SetSpaceAfter(this.ReadMetric());
      }
      else if (name == StringDecoder2.DecodeString(1580863965))
      {
        properties.SetSpaceBefore(this.ReadMetric());
      }
      else if (name == StringDecoder2.DecodeString(1580863952)
          || name == StringDecoder2.DecodeString(1580863975)
          || name == StringDecoder2.DecodeString(1580863994)
          || name == StringDecoder2.DecodeString(1580863881)
          || name == StringDecoder2.DecodeString(1580863900)
          || name == StringDecoder2.DecodeString(1580863891)
          || name == StringDecoder2.DecodeString(1580275005)
          || name == StringDecoder2.DecodeString(1580863930)
          || name == StringDecoder2.DecodeString(1580863582)
          || name == StringDecoder2.DecodeString(1580863596)
          || name == StringDecoder2.DecodeString(1580863586)
          || name == StringDecoder2.DecodeString(1580863566)
          || name == StringDecoder2.DecodeString(1580863600))
      {
        this.cursor.SkipElement();
      }
      else
      {
        this.cursor.SkipElement();
      }
    }
  }

  /// <summary>
  /// Returns the metric described by the last recognised child of the current element, or null if
  /// there is none.
  /// </summary>
  private IMetricCalculator ReadMetric()
  {
    IMetricCalculator result = null;
    // Saved so that the child loop is bounded by the spacing element that the caller was on.
    string elementName = this.cursor.GetLocalName();
    while (this.cursor.FindElement(elementName))
    {
      string name = this.cursor.GetLocalName();
      if (name == StringDecoder2.DecodeString(1580863489))
      {
        // A missing value attribute defaults to 100000.0, which is wrapped in a ScaledCoordinate
        // and stored in a new ScaleCalculator3.
        double value = this.cursor.GetAttributeDouble(StringDecoder2.DecodeString(1580719538), 100000.0);
        ScaleCalculator3 scale = new ScaleCalculator3();
        scale.SetScale(new ScaledCoordinate(value));
        result = scale;
      }
      else if (name == StringDecoder2.DecodeString(1580863508))
      {
        // A missing value attribute gives -1. Any value of zero or less is ignored, so for example
        // an attribute of 0 leaves result as it was: null if it came first, otherwise the earlier
        // metric.
        int points = this.cursor.GetAttributeInt(StringDecoder2.DecodeString(1580719538), -1);
        if (points <= 0)
          continue;
        // A positive integer, for example 1200, is wrapped in an OrdinalValue and stored in a new
        // CurrencyConverter, replacing any earlier result.
        CurrencyConverter converter = new CurrencyConverter();
        converter.SetSource(new OrdinalValue(points));
        result = converter;
      }
      else
      {
        this.cursor.SkipElement();
      }
    }
    return result;
  }

  /// <summary>
  /// Five decoded values map to VerticalAnchor members; any other value gives Baseline.
  /// </summary>
  private VerticalAnchor ReadVerticalAnchor()
  {
    string value = this.cursor.GetValue();
    if (value == StringDecoder2.DecodeString(1580722351))
      return VerticalAnchor.Automatic;
    if (value == StringDecoder2.DecodeString(1580719090))
      return VerticalAnchor.Top;
    if (value == StringDecoder2.DecodeString(1580272474))
      return VerticalAnchor.Center;
    if (value == StringDecoder2.DecodeString(1580711592))
      return VerticalAnchor.Bottom;
    if (value == StringDecoder2.DecodeString(1580375947))
      return VerticalAnchor.Baseline;
    return VerticalAnchor.Baseline;
  }

  /// <summary>
  /// The two values "l" and "r" are compared as literals, and the rest are decoded. An unmatched
  /// value gives Left.
  /// </summary>
  private TextAlignment ReadTextAlignment()
  {
    string value = this.cursor.GetValue();
    if (value == "l")
      return TextAlignment.Left;
    if (value == StringDecoder2.DecodeString(1580272474))
      return TextAlignment.Center;
    if (value == "r")
      return TextAlignment.Right;
    if (value == StringDecoder2.DecodeString(1580469894))
      return TextAlignment.Justified;
    if (value == StringDecoder2.DecodeString(1580863531))
      return TextAlignment.JustifiedLow;
    if (value == StringDecoder2.DecodeString(1580865371))
      return TextAlignment.Distributed;
    if (value == StringDecoder2.DecodeString(1580863545))
      return TextAlignment.ThaiDistributed;
    return TextAlignment.Left;
  }

  /// <summary>
  /// Only one kind of child is read, a run-properties element, which writes into the borders' owner
  /// object; every other child is skipped.
  /// </summary>
  private CellBorders2 ReadCellBorders()
  {
    CellBorders2 borders = new CellBorders2();
    while (this.cursor.FindElement(StringDecoder2.DecodeString(1580726288)))
    {
      if (this.cursor.GetLocalName() == StringDecoder2.DecodeString(1580672477))
        this.ReadRunProperties(borders.GetOwner());
      else
        this.cursor.SkipElement();
    }
    return borders;
  }

  /// <summary>
  /// Created on first use when nothing was injected, and the same instance is returned after that.
  /// </summary>
  public IFactory GetSettingsReader()
  {
    if (this.settingsReader == null)
      this.settingsReader = new StyleReader();
    return this.settingsReader;
  }

  /// <summary>
  /// Replaces the palette reader. Passing null makes the next GetSettingsReader call create a fresh
  /// StyleReader.
  /// </summary>
  public void SetSettingsReader(IFactory reader) => this.settingsReader = reader;

  /// <summary>
  /// Creates an ElementDeserializer on first use. This getter has no matching setter, so fill
  /// parsing always uses the instance created here.
  /// </summary>
  public IXmlNodeFactory GetParagraphReader()
  {
    if (this.paragraphReader == null)
      this.paragraphReader = new ElementDeserializer();
    return this.paragraphReader;
  }

  /// <summary>
  /// Creates an ElementParser on first use for outline parsing and reuses it for later outlines.
  /// </summary>
  public ITableReader GetTableReader()
  {
    if (this.tableReader == null)
      this.tableReader = new ElementParser();
    return this.tableReader;
  }

  /// <summary>
  /// Creates an ItemParser on first use; it resolves each highlight child element.
  /// </summary>
  public IAssetResolver GetRunReader()
  {
    if (this.runReader == null)
      this.runReader = new ItemParser();
    return this.runReader;
  }
}
