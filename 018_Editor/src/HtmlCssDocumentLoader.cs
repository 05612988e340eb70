/*
 * Turns CSS text into stylesheets or declaration collections and rebuilds stylesheet blocks with
 * font data. Every load path normalizes the text, tokenizes it and parses it into nodes or
 * component values. CssTreeParser then builds the result, and each collected error name goes to
 * the log as a warning. The two embedding methods walk the stylesheet rules in place, replace each
 * StyleSheetBlock with a FontFaceRule built from supplied or file-loaded fonts, and return how
 * many they replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.HtmlCss.Resources.Textual;

internal static class HtmlCssDocumentLoader
{
  internal static CssStylesheet LoadFromFile(string path, MergeSettings mergeSettings, ILogSink log)
  {
    FileInfo fileInfo = new FileInfo(path);
    // A missing file or a non-matching extension returns null rather than throwing. The dot is
    // trimmed and the comparison ignores case, so an uppercase extension still matches.
    if (!fileInfo.Exists || !fileInfo.Extension.TrimStart(new char[] { '.' }).Equals(TextType.Css.FileExtension, StringComparison.OrdinalIgnoreCase))
      return null;
    return LoadDocument(File.ReadAllText(fileInfo.FullName), fileInfo.Name, mergeSettings, log);
  }

  internal static CssStylesheet LoadFromText(string text, string name, ILogSink log)
  {
    // Text loads always use MergeMode.Prohibit, and only file loads let the caller choose merge
    // settings.
    return LoadDocument(text, name, new MergeSettings(MergeSettings.MergeMode.Prohibit), log);
  }

  internal static CssStylesheet LoadDocument(string text, string name, MergeSettings mergeSettings, ILogSink log)
  {
    // A blank name is replaced by one built around a new GUID, so each unnamed sheet gets a
    // different name.
    if (StringHelpers.IsBlank(name))
      name = StringResolver.Resolve(-1069033118) + Guid.NewGuid().ToString() + StringResolver.Resolve(-1069088140);
    List<CssNode> nodes = CssParser2.ParseRuleList(CssTokenizer.Tokenize(TextNormalizer.NormalizeText(text)));
    ValueItemList errors = new ValueItemList();
    CssStylesheet styleSheet = CssTreeParser.Build(nodes, name, mergeSettings, errors);
    // Errors become warnings only when a log is supplied. Without one they are dropped and the
    // stylesheet is still returned.
    if (log != null && errors.Count() > 0)
    {
      foreach (NamedOwner error in errors)
        log.Warn(error.GetName());
    }
    return styleSheet;
  }

  internal static DeclarationCollection ParseDocument(string text, ILogSink log)
  {
    // Blank input returns an empty collection without tokenizing anything.
    if (StringHelpers.IsBlank(text))
      return new DeclarationCollection();
    ComponentValueReader reader = new ComponentValueReader(CssParser2.ParseComponentValues(CssTokenizer.Tokenize(TextNormalizer.NormalizeText(text))));
    ValueItemList errors = new ValueItemList();
    DeclarationCollection declarations = CssTreeParser.Build(reader, false, errors);
    if (log != null && errors.Count() > 0)
    {
      foreach (NamedOwner error in errors)
        log.Warn(error.GetName());
    }
    return declarations;
  }

  internal static int EmbedFonts(CssStylesheet styleSheet, IEnumerable<FontResourceBase> metricCorrections)
  {
    if (styleSheet == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069033091));
    int num = 0;
    // With no fonts supplied nothing is rewritten and 0 is returned, even if the sheet has blocks.
    if (CollectionHelpers.IsEmpty<FontResourceBase>(metricCorrections))
      return num;
    for (int index = 0; index < styleSheet.GetRules().Count; ++index)
    {
      StyleSheetBlock block = styleSheet.GetRules()[index] as StyleSheetBlock;
      if (block != null)
      {
        FontFaceRule rule = FontFaceRule.BuildFrom(block, metricCorrections, (FontFaceRule.FontResourceResolver) null);
        // The rule is replaced at the same index, so the rule count and the positions of the other
        // rules stay as they were.
        styleSheet.GetRules().RemoveAt(index);
        styleSheet.GetRules().Insert(index, (CssItem) rule);
        ++num;
      }
    }
    return num;
  }

  internal static int EmbedFontFiles(CssStylesheet styleSheet, string baseDirectoryAbsolutePath)
  {
    if (styleSheet == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069033206));
    // Path.GetDirectoryName takes the parent of the given path, so "C:\fonts\sheet.css" gives
    // "C:\fonts", and "C:\fonts" without a trailing separator gives "C:\".
    string directoryName = Path.GetDirectoryName(baseDirectoryAbsolutePath);
    int num2 = 0;
    for (int index1 = 0; index1 < styleSheet.GetRules().Count; ++index1)
    {
      StyleSheetBlock block = styleSheet.GetRules()[index1] as StyleSheetBlock;
      if (block != null)
      {
        List<FontResourceBase> fontResourceBaseList = new List<FontResourceBase>();
        foreach (StyleSheetBlock.DeclarationGroup group in block.GetDeclarationGroups())
        {
          foreach (StyleSheetBlock.DeclarationGroup.IFontSource source in group.GetFontSources())
          {
            StyleSheetBlock.DeclarationGroup.FontFaceDeclaration declaration;
            if ((declaration = source as StyleSheetBlock.DeclarationGroup.FontFaceDeclaration) != null && declaration.HasUrl())
            {
              string url = declaration.GetUrl();
              // URLs beginning with this prefix are left alone and not read from disk.
              if (!url.StartsWith(StringResolver.Resolve(-1069033209), StringComparison.OrdinalIgnoreCase))
              {
                // Relative URLs resolve against the directory, and rooted URLs are used as given.
                string fontPath = !Path.IsPathRooted(url) ? Path.Combine(directoryName, url) : url;
                FileInfo fileInfo = new FileInfo(fontPath);
                // A font is loaded only if its full path lies under the directory and the file
                // exists. A "../" URL that leads out of the directory is skipped.
                if (IsInsideDirectory(directoryName, fileInfo.FullName) && fileInfo.Exists)
                {
                  FileStream fileStream = fileInfo.OpenRead();
                  string name = Path.GetFileNameWithoutExtension(url);
                  FontResourceBase font = FontResourceLoader.LoadFontFromStream((Stream) fileStream, name, FontType.Undefined);
                  fontResourceBaseList.Add(font);
                }
              }
            }
          }
        }
        // Each block is rebuilt and counted even when none of its sources produced a font, in
        // which case the font list is empty.
        FontFaceRule rule = FontFaceRule.BuildFrom(block, (IEnumerable<FontResourceBase>) fontResourceBaseList, (FontFaceRule.FontResourceResolver) null);
        styleSheet.GetRules().RemoveAt(index1);
        styleSheet.GetRules().Insert(index1, (CssItem) rule);
        num2++;
      }
    }
    return num2;
  }

  /// <summary>
  /// The base gets exactly one trailing separator before the prefix test, so "C:\fonts" accepts
  /// "C:\fonts\a.ttf" but rejects "C:\fontsX\a.ttf". An empty base falls back to the current
  /// directory, and the comparison ignores case.
  /// </summary>
  private static bool IsInsideDirectory(string baseDirectory, string fullPath)
  {
    string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? Directory.GetCurrentDirectory() : baseDirectory);
    basePath = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
    return Path.GetFullPath(fullPath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
  }
}
