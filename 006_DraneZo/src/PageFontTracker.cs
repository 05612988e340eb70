/*
 * Records which fonts each page and each form inside it use, keying fonts, pages and forms by
 * their start index. Each content stream first records its declared fonts by resource name and
 * counts their shared font files, then credits each text operator to the font current at that
 * point. The release pass runs last, because it needs complete per-file counts.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class PageFontTracker
{
  private Document _document;
  /// <summary>
  /// Per-font usage record, keyed by the font's start index, created on first sight and reused
  /// afterwards.
  /// </summary>
  private FontEntryMap<int, FontUsage> _fontUsages = new FontEntryMap<int, FontUsage>();
  private readonly Dictionary<int, int> _fontFileCounts = new Dictionary<int, int>();
  private readonly Dictionary<int, int> _fontFileByFont = new Dictionary<int, int>();

  public PageFontTracker(Document document) => this._document = document;

  public void CollectFonts()
  {
    foreach (Page page in this._document.Pages)
    {
      int ownerKey = page.hgjv.GetValue().GetStartIndex();
      OperatorCollection contents = page.Contents;
      Resources resources = page.Resources;
      this.CollectFromContents(ownerKey, contents, resources);
      // Forms are recorded under their own start index, with their own contents and resources.
      foreach (XForm form in page.Resources.Forms)
        this.CollectFromContents(form.hjdn.GetStartIndex(), form.Contents, form.GetResources());
    }
    // Each usage whose duhv() is false gets, through duia, whether its font file has no users
    // left; two fonts sharing one file yield false, then true.
    foreach (int key in this._fontUsages.Keys)
    {
      if (!this._fontUsages[key].duhv())
        this._fontUsages[key].duia(this.ReleaseFontFile(key));
    }
  }

  private void CollectFromContents(int ownerKey, OperatorCollection contents, Resources resources)
  {
    if (resources.Fonts != null)
    {
      foreach (string fontName in resources.Fonts.hhqh().__neb312b7d1c0623fe77bbee32())
      {
        FontProgram font = resources.Fonts[fontName].hhpo();
        if (!this._fontUsages.ContainsKey(font.GetStartIndex()))
          this._fontUsages[font.GetStartIndex()] = new FontUsage(font);
        this._fontUsages[font.GetStartIndex()].duhx(ownerKey, contents, resources, fontName);
        this.RegisterFontFile(font);
      }
    }
    Stack<FontProgram> fontStack = new Stack<FontProgram>();
    // The seeded null makes a GRestore without a matching GSave reset the current font to none;
    // once the stack is empty, further restores change nothing.
    fontStack.Push((FontProgram) null);
    FontProgram currentFont = (FontProgram) null;
    for (int index = 1; index <= contents.Count; ++index)
    {
      Operator operator1 = contents[index];
      if (operator1 is GSave)
        fontStack.Push(currentFont);
      else if (operator1 is GRestore)
      {
        if (fontStack.Count > 0)
          currentFont = fontStack.Pop();
      }
      else if (operator1 is TextOperator)
      {
        if (operator1 is SelectFont)
        {
          string name = (operator1 as SelectFont).Name;
          // The selecting operator itself is then recorded against the newly selected font.
          currentFont = resources.Fonts[name].hhpo();
        }
        if (currentFont != null)
        {
          if (!this._fontUsages.ContainsKey(currentFont.GetStartIndex()))
            this._fontUsages[currentFont.GetStartIndex()] = new FontUsage(currentFont);
          this._fontUsages[currentFont.GetStartIndex()].duhx(ownerKey, contents, resources, operator1 as TextOperator);
        }
      }
    }
  }

  private void RegisterFontFile(FontProgram font)
  {
    CharMapping mapping;
    IAnnotationCollection source = FontLookup.ajhd(font, out mapping);
    // Fonts with no resolvable file are never counted, so releasing them later reports true.
    if (source == null || source.GetFirstAnnotation() == null)
      return;
    if (this._fontFileByFont.ContainsKey(font.GetStartIndex()))
      return;
    // The count goes up once per font, so one font listed in several resource sets is
    // counted only once.
    if (this._fontFileCounts.ContainsKey(source.GetFirstAnnotation().GetStartIndex()))
      this._fontFileCounts[source.GetFirstAnnotation().GetStartIndex()] = this._fontFileCounts[source.GetFirstAnnotation().GetStartIndex()] + 1;
    else
      this._fontFileCounts[source.GetFirstAnnotation().GetStartIndex()] = 1;
    if (this._fontFileByFont.ContainsKey(font.GetStartIndex()))
      return;
    this._fontFileByFont.Add(font.GetStartIndex(), source.GetFirstAnnotation().GetStartIndex());
  }

  private bool ReleaseFontFile(int fontKey)
  {
    int fileKey;
    // An unmapped font or uncounted file counts as released; otherwise the shared count drops by
    // one and yields true only at zero.
    if (!this._fontFileByFont.TryGetValue(fontKey, out fileKey) || !this._fontFileCounts.ContainsKey(fileKey))
      return true;
    this._fontFileCounts[fileKey] = this._fontFileCounts[fileKey] - 1;
    return this._fontFileCounts[fileKey] == 0;
  }
}
