/*
 * Holds the formatting of a text run as entries in a ValueRegistry keyed by TextRunProperty. Each
 * getter and setter pair stores or retrieves one key and casts the result to its declared type.
 * The registry is given a parent provider. At construction this is a shared default built from
 * DefaultRunProperties; it can then be pointed at another RunProperties' registry
 * (CopyPropertiesFrom), at a style (SetStyle), or at a ValueProvider that picks a node's run
 * properties by the host's current index. GetFontFace and GetFontStyle combine several
 * single-property getters into a font choice and a System.Drawing style.
 */
using System;
using System.Drawing;

internal sealed class RunProperties
{
   /// <summary>
   /// Single store for every property below: all getters and setters go through GetValue and
   /// SetValue to this registry, and the SetParent callers change only its parent.
   /// </summary>
   private ValueRegistry values = new ValueRegistry();

   public RunProperties()
   {
      // Attaches the shared default parent so a new instance starts linked to the
      // DefaultRunProperties default; static initialization of defaultParent completes before this
      // constructor runs, even though the field is declared below it.
      values.SetParent(defaultParent);
   }

   /// <summary>
   /// One OwnerHolder shared by every instance built through the constructor, wrapping the object
   /// returned by DefaultRunProperties.GetDefault once, when the class is first initialized.
   /// </summary>
   private static IPageProvider defaultParent = new OwnerHolder((IPropertyBag3)DefaultRunProperties.GetDefault());

   public void CopyPropertiesFrom(RunProperties source)
   {
      // Links to the source's own registry instead of copying its entries, so this instance
      // reaches the source's values through the parent link; source must be non-null or reading
      // its field throws.
      values.SetParent(new OwnerHolder((IPropertyBag3)source.values));
   }

   public TextualConfig GetFontFace(FontSlot slot)
   {
      // Maps each of the four FontSlot values to its typed font getter; any other value, such as
      // an undefined number cast to FontSlot, throws ArgumentOutOfRangeException.
      switch (slot)
      {
         case FontSlot.Latin:
            return GetLatinFont();
         case FontSlot.EastAsian:
            return GetEastAsianFont();
         // The symbol slot's getter returns ShadingProperties, which must convert to TextualConfig
         // for this return to compile.
         case FontSlot.Symbol:
            return GetSymbolFont();
         case FontSlot.ComplexScript:
            return GetComplexScriptFont();
         default:
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580867285));
      }
   }

   internal System.Drawing.FontStyle GetFontStyle()
   {
      // Starts from Regular, which is zero, and ORs in one flag per active property; for example
      // Bold true, a nonzero Underline, Italics false and a zero Strikethrough give Bold |
      // Underline.
      System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
      if (GetBold())
      {
         style |= System.Drawing.FontStyle.Bold;
      }
      // Any nonzero underline value counts as underlined, whatever its kind; only zero means no
      // underline here.
      if (GetUnderline() != 0)
      {
         style |= System.Drawing.FontStyle.Underline;
      }
      if (GetItalics())
      {
         style |= System.Drawing.FontStyle.Italic;
      }
      // Strikethrough is a QuoteStyle value, and only its being nonzero matters for the style
      // flag.
      if (GetStrikethrough() != 0)
      {
         style |= System.Drawing.FontStyle.Strikeout;
      }
      return style;
   }

   internal void SetStyle(DefaultRunProperties style)
   {
      // Makes the registry resolve through the given style object, wrapped the same way as the
      // static default.
      values.SetParent(new OwnerHolder((IPropertyBag3)style));
   }

   internal void SetSourceContext(ComponentHost3 host, SignalBank bank)
   {
      // Unlike the other parents, this one is not fixed: the ValueProvider looks up the node at
      // the host's current index each time it is asked, not once here.
      values.SetParent(new RunProperties.ValueProvider(host, bank));
   }

   private void SetValue(TextRunProperty property, object value)
   {
      values.Store(property, value);
   }

   private object GetValue(TextRunProperty property)
   {
      // Returns whatever the registry yields for the key; the typed getters cast it, so an
      // unboxing cast such as bool, int or an enum throws if the result is null or of another
      // type.
      return values.Retrieve((object)property);
   }

   public string GetAlternativeLanguage()
   {
      return (string)GetValue(TextRunProperty.AlternativeLanguage);
   }

   public void SetAlternativeLanguage(string value)
   {
      SetValue(TextRunProperty.AlternativeLanguage, value);
   }

   public bool GetBold()
   {
      return (bool)GetValue(TextRunProperty.Bold);
   }

   public void SetBold(bool value)
   {
      SetValue(TextRunProperty.Bold, value);
   }

   public ScaledCoordinate GetBaseline()
   {
      return (ScaledCoordinate)GetValue(TextRunProperty.Baseline);
   }

   public void SetBaseline(ScaledCoordinate value)
   {
      SetValue(TextRunProperty.Baseline, value);
   }

   public string GetBookmarkLinkTarget()
   {
      return (string)GetValue(TextRunProperty.BookmarkLinkTarget);
   }

   public void SetBookmarkLinkTarget(string value)
   {
      SetValue(TextRunProperty.BookmarkLinkTarget, value);
   }

   public ExpansionMode GetCapitalization()
   {
      return (ExpansionMode)GetValue(TextRunProperty.Capitalization);
   }

   public void SetCapitalization(ExpansionMode value)
   {
      SetValue(TextRunProperty.Capitalization, value);
   }

   public bool GetIsDirty()
   {
      return (bool)GetValue(TextRunProperty.IsDirty);
   }

   public void SetIsDirty(bool value)
   {
      SetValue(TextRunProperty.IsDirty, value);
   }

   public bool GetHasSpellingError()
   {
      return (bool)GetValue(TextRunProperty.HasSpellingError);
   }

   public void SetHasSpellingError(bool value)
   {
      SetValue(TextRunProperty.HasSpellingError, value);
   }

   public bool GetItalics()
   {
      return (bool)GetValue(TextRunProperty.Italics);
   }

   public void SetItalics(bool value)
   {
      SetValue(TextRunProperty.Italics, value);
   }

   public OrdinalValue GetKerning()
   {
      return (OrdinalValue)GetValue(TextRunProperty.Kerning);
   }

   public void SetKerning(OrdinalValue value)
   {
      SetValue(TextRunProperty.Kerning, value);
   }

   public bool GetKumimoji()
   {
      return (bool)GetValue(TextRunProperty.Kumimoji);
   }

   public void SetKumimoji(bool value)
   {
      SetValue(TextRunProperty.Kumimoji, value);
   }

   public string GetLanguage()
   {
      return (string)GetValue(TextRunProperty.Language);
   }

   public void SetLanguage(string value)
   {
      SetValue(TextRunProperty.Language, value);
   }

   public bool GetNoProofing()
   {
      return (bool)GetValue(TextRunProperty.NoProofing);
   }

   public void SetNoProofing(bool value)
   {
      SetValue(TextRunProperty.NoProofing, value);
   }

   public bool GetNormalizeHeights()
   {
      return (bool)GetValue(TextRunProperty.NormalizeHeights);
   }

   public void SetNormalizeHeights(bool value)
   {
      SetValue(TextRunProperty.NormalizeHeights, value);
   }

   public bool GetSmartTagsClean()
   {
      return (bool)GetValue(TextRunProperty.SmartTagsClean);
   }

   public void SetSmartTagsClean(bool value)
   {
      SetValue(TextRunProperty.SmartTagsClean, value);
   }

   public int GetSmartTagId()
   {
      return (int)GetValue(TextRunProperty.SmartTagID);
   }

   public void SetSmartTagId(int value)
   {
      SetValue(TextRunProperty.SmartTagID, value);
   }

   public OrdinalValue GetSpacing()
   {
      return (OrdinalValue)GetValue(TextRunProperty.Spacing);
   }

   public void SetSpacing(OrdinalValue value)
   {
      SetValue(TextRunProperty.Spacing, value);
   }

   public QuoteStyle GetStrikethrough()
   {
      return (QuoteStyle)GetValue(TextRunProperty.Strikethrough);
   }

   public void SetStrikethrough(QuoteStyle value)
   {
      SetValue(TextRunProperty.Strikethrough, value);
   }

   public OrdinalValue GetFontSize()
   {
      return (OrdinalValue)GetValue(TextRunProperty.FontSize);
   }

   public void SetFontSize(OrdinalValue value)
   {
      SetValue(TextRunProperty.FontSize, value);
   }

   public UnderlineStyle GetUnderline()
   {
      return (UnderlineStyle)GetValue(TextRunProperty.Underline);
   }

   public void SetUnderline(UnderlineStyle value)
   {
      SetValue(TextRunProperty.Underline, value);
   }

   public EvaluatorBase GetFill()
   {
      return (EvaluatorBase)GetValue(TextRunProperty.Fill);
   }

   public void SetFill(EvaluatorBase value)
   {
      SetValue(TextRunProperty.Fill, value);
   }

   public OutlineFormat GetOutline()
   {
      return (OutlineFormat)GetValue(TextRunProperty.Outline);
   }

   public void SetOutline(OutlineFormat value)
   {
      SetValue(TextRunProperty.Outline, value);
   }

   public IPathSegments GetHighlightColor()
   {
      return (IPathSegments)GetValue(TextRunProperty.HighlightColor);
   }

   public void SetHighlightColor(IPathSegments value)
   {
      SetValue(TextRunProperty.HighlightColor, value);
   }

   public LatinFontFace GetLatinFont()
   {
      return (LatinFontFace)GetValue(TextRunProperty.LatinFont);
   }

   public void SetLatinFont(LatinFontFace value)
   {
      SetValue(TextRunProperty.LatinFont, value);
   }

   public EastAsianFontFace GetEastAsianFont()
   {
      return (EastAsianFontFace)GetValue(TextRunProperty.EastAsianFont);
   }

   public void SetEastAsianFont(EastAsianFontFace value)
   {
      SetValue(TextRunProperty.EastAsianFont, value);
   }

   public ShadingProperties GetSymbolFont()
   {
      return (ShadingProperties)GetValue(TextRunProperty.SymbolFont);
   }

   public void SetSymbolFont(ShadingProperties value)
   {
      SetValue(TextRunProperty.SymbolFont, value);
   }

   public ComplexScriptFontFace GetComplexScriptFont()
   {
      return (ComplexScriptFontFace)GetValue(TextRunProperty.ComplexScriptFont);
   }

   public void SetComplexScriptFont(ComplexScriptFontFace value)
   {
      SetValue(TextRunProperty.ComplexScriptFont, value);
   }

   /// <summary>
   /// Parent provider that follows a host's current position, so the properties it exposes change
   /// as that index moves.
   /// </summary>
   internal sealed class ValueProvider : IPageProvider
   {
      private readonly ComponentHost3 host;
      private readonly SignalBank bank;

      public ValueProvider(ComponentHost3 host, SignalBank bank)
      {
         this.host = host;
         this.bank = bank;
      }

      public IPropertyBag3 GetPage()
      {
         // The index is fetched on every call, so a change in the host registry's current index is
         // seen by the next lookup.
         int index = host.GetRegistry().GetCurrentIndex();
         // Reads the private values field of another RunProperties, which a nested class may
         // access; the node at this index and its run properties must be non-null for this chain
         // to succeed.
         return bank.GetNodeAt(index).GetRunProperties().values;
      }
   }
}
