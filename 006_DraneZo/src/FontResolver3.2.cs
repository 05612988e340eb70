using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

/// <summary>
///   Font resolution utilities for Windows GDI+.
/// </summary>
internal static class FontResolver3
{
  /// <summary>
  ///   Installed font families by name.
  /// </summary>
  private static readonly IDictionary<string, FontFamily> _installed;

  /// <summary>
  ///   Initializes static members of the <see cref="FontResolver3"/> class.
  /// </summary>
  /// <remarks>
  ///   Enumerates all installed font families and stores them in a dictionary for easy lookup.
  /// </remarks>
  static FontResolver3()
  {
    _installed = new Dictionary<string, FontFamily>();
    
    var installedFonts = new InstalledFontCollection();
    foreach (FontFamily fontF in installedFonts.Families)
    {
      // A repeated family name replaces the earlier entry, so building the map never throws on
      // duplicates. Lookups use the default case-sensitive comparer.
      if (_installed.ContainsKey(fontF.Name))
      {
        _installed[fontF.Name] = fontF;
      }
      else
      {
        _installed.Add(fontF.Name, fontF);
      }
    }
  }

  /// <summary>
  /// Resolves a font description into a corresponding <see cref="Font"/>.
  /// </summary>
  /// <param name="pdfBoxFont">
  /// The font description to resolve.
  /// </param>
  /// <param name="pointSize">
  /// The point size of the font.
  /// </param>
  /// <param name="style">
  /// The font style.
  /// </param>
  /// <param name="fontFileSolver">
  /// Binds the description to a font family.
  /// </param>
  /// <returns>
  /// The resolved <see cref="Font"/>.
  /// </returns>
  internal static Font CreateFont(
    IRenderSettings pdfBoxFont,
    float pointSize,
    FontStyle style,
    FontBinder fontFileSolver)
  {
    // A font whose file lies in a search directory skips the binder. A binder that throws or
    // returns null also falls through to the name lookup.
    if (!ResolveEmbeddedFontOrFirstNonProprietaryFont(pdfBoxFont))
    {
      try
      {
        var family = fontFileSolver.ResolveFont(pdfBoxFont);
        if (family != null)
        {
          // The style is narrowed to what the family offers, because the GDI+ Font constructor
          // throws for a style the family lacks.
          var nativeFont = new Font(family, pointSize, ResolveStyle(family, style), GraphicsUnit.Point);
          return nativeFont;
        }
      }
      catch (Exception)
      {
        // Fall through to font lookup
      }
    }

    return CreateFontSafe(pdfBoxFont.GetFontName(), pointSize, style);
  }

  /// <summary>
  /// Resolves a font name to a corresponding <see cref="Font"/>.
  /// </summary>
  /// <param name="fontName">
  /// The name of the font to resolve.
  /// </param>
  /// <param name="pointSize">
  /// The point size of the font.
  /// </param>
  /// <param name="style">
  /// The font <see cref="System.Drawing.FontStyle"/>.
  /// </param>
  /// <returns>
  /// The resolved <see cref="Font"/>.
  /// </returns>
  /// <exception cref="InvalidOperationException">
  /// Unable to resole font.
  /// </exception>
  public static Font CreateFontSafe(string fontName, float pointSize, FontStyle style)
  {
    Font result = null;
    try
    {
      var nativeFont = new Font(fontName, pointSize, style, GraphicsUnit.Point);
      result = nativeFont;
    }
    catch (Exception)
    {
      // Reached when the name or style is rejected. The name is mapped to an installed family and
      // the style adjusted.
      var family = ResolveFontFamily(fontName);
      var resolvedStyle = ResolveStyle(family, style);
      var nativeFont2 = new Font(family.Name, pointSize, resolvedStyle, GraphicsUnit.Point);
      result = nativeFont2;
    }

    return result;
  }

  /// <summary>
  /// Tries to resolve a font family for a given font name.
  /// </summary>
  /// <param name="name">
  /// The font name to resolve.
  /// </param>
  /// <returns>
  /// The resolved <see cref="FontFamily"/>. Defaults to TNR if not found.
  /// </returns>
  /// <exception cref="InvalidOperationException">
  /// Unable to resolve a font family.
  /// </exception>
  private static FontFamily ResolveFontFamily(string name)
  {
    // The fallback order is the exact name, then Times New Roman, then any installed family. It
    // throws only when none is installed.
    var family = TryResolveByName(name);
    if (family == null)
    {
      // Return a default if unable to find a match
      family = TryResolveByName("Times New Roman");
    }

    if (family == null)
    {
      // Return first available if unable to find a specific default
      family = FindAnyFontFamily();
    }

    if (family == null)
    {
      throw new InvalidOperationException("Unable to resolve font family.");
    }

    return family;
  }

  /// <summary>
  /// Resolves the specified font style, falling back to a default if not available.
  /// </summary>
  /// <param name="family">
  /// The <see cref="FontFamily"/> whose styles are being checked.
  /// </param>
  /// <param name="style">
  /// The desired font style.
  /// </param>
  /// <returns>
  /// The resolved or default font style.
  /// </returns>
  private static FontStyle ResolveStyle(FontFamily family, FontStyle style)
  {
    if (family.IsStyleAvailable(style))
    {
      return style;
    }

    // Bold or Italic alone falls back to Bold|Italic. Bold|Italic falls back to Italic, then Bold.
    // Styles with underline or strikeout go straight to the generic order below.
    switch (style)
    {
      case FontStyle.Bold:
      case FontStyle.Italic:
        if (family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
        {
          return FontStyle.Bold | FontStyle.Italic;
        }

        break;
      case FontStyle.Bold | FontStyle.Italic:
        if (family.IsStyleAvailable(FontStyle.Italic))
        {
          return FontStyle.Italic;
        }

        if (family.IsStyleAvailable(FontStyle.Bold))
        {
          return FontStyle.Bold;
        }

        break;
    }

    // The generic order is Regular, Bold, Italic, Bold|Italic. For example, Bold asked of a family
    // with only Italic returns Italic.
    if (family.IsStyleAvailable(FontStyle.Regular))
    {
      return FontStyle.Regular;
    }

    if (family.IsStyleAvailable(FontStyle.Bold))
    {
      return FontStyle.Bold;
    }

    if (family.IsStyleAvailable(FontStyle.Italic))
    {
      return FontStyle.Italic;
    }

    if (family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
    {
      return FontStyle.Bold | FontStyle.Italic;
    }

    throw new InvalidOperationException("Unable to resolve style.");
  }

  /// <summary>
  /// Tries to resolve a font family by exact name match.
  /// </summary>
  /// <param name="name">
  /// The name of the font family to resolve.
  /// </param>
  /// <returns>
  /// The resolved <see cref="FontFamily"/> if found; otherwise, <c>null</c>.
  /// </returns>
  private static FontFamily TryResolveByName(string name)
  {
    if (!_installed.ContainsKey(name)) return null;
    return _installed[name];
  }

  /// <summary>
  /// Finds any available font family.
  /// </summary>
  /// <returns>
  /// A <see cref="FontFamily"/> that is available, or <c>null</c> if none found.
  /// </returns>
  private static FontFamily FindAnyFontFamily()
  {
    FontFamily font = null;
    // Takes whichever family enumeration yields first, with no preference among families.
    foreach (var value in _installed.Values)
    {
      font = value;
      break;
    }

    return font;
  }

  /// <summary>
  /// Determines whether the font's file lies in one of the known font search directories.
  /// </summary>
  /// <param name="font">
  /// The font description to check.
  /// </param>
  /// <returns>
  /// <c>true</c> if the font file's directory is a search directory; otherwise, <c>false</c>.
  /// </returns>
  private static bool ResolveEmbeddedFontOrFirstNonProprietaryFont(IRenderSettings font)
  {
    INamedNode cosStreamFont = null;
    // Only descriptions whose Color() is an INamedNode are checked, and the node name is treated
    // as a file path.
    var cosStreamFont1 = font.Color() as INamedNode;
    if (cosStreamFont1 != null)
    {
      cosStreamFont = cosStreamFont1;
    }

    if (cosStreamFont ==null)
    {
      return false;
    }
    
    var filename = cosStreamFont.GetNodeName();
    var dirName = NumberConverter.HasText(filename) ?  Path.GetDirectoryName(filename) : null;

    if (!NumberConverter.HasText(dirName)) return false;

    foreach (var fontDir in DirectoryLocator.GetSearchPaths())
    {
      // The directory must equal a search path ignoring case. A file in a subfolder of a search
      // path does not count.
      if (NumberConverter.EqualsIgnoreCase(dirName, fontDir))
        return true;
    }
    return false;
  }
}
