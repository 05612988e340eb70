/*
 * Caches fonts embedded as assembly resources and resolves requests by name, size and style. On
 * first use an XML font map fills stylesByName, matching embedded resources are loaded into
 * PdfElements, and each is stored in fontsByHash under a hash of name, size and style. GetFont
 * falls back through several lookups, ending at FontConfiguration. All tables are static and
 * shared under syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml;

#nullable disable

[SecurityCritical]
internal sealed class FontCache4
{
  /// <summary>
  /// Built once, on first need, from the installed families plus each cached font's Subject(), so
  /// embedded fonts match too; Reset does not clear it.
  /// </summary>
  private static List<string> installedFamilies;
  private static bool resetPending = false;
  /// <summary>
  /// Maps ComputeHash of name, size and style to an entry holding, under two decoded keys, the
  /// resource name and the loaded font, which is null if loading hit an IOException.
  /// </summary>
  private static readonly Dictionary<int, Dictionary<string, object>> fontsByHash = new Dictionary<int, Dictionary<string, object>>();
  private static readonly Dictionary<string, TextStyle3> stylesByName = new Dictionary<string, TextStyle3>();
  private static readonly Dictionary<int, PdfElement> fallbackFonts = new Dictionary<int, PdfElement>();
  private static readonly string fontMapResourceName = StringDecoder2.GetString(1579549448);
  private static volatile bool initialized = false;
  private static object syncRoot = new object();

  /// <summary>
  /// Double-checked: the unlocked test is the fast path, and the locked one keeps loading to a
  /// single thread. LoadFontMap must come first because FindEmbeddedFonts looks names up in
  /// stylesByName; a throw leaves initialized false, so the next call retries.
  /// </summary>
  private static void EnsureInitialized()
  {
    if (initialized)
      return;
    lock (FontCache4.syncRoot)
    {
      if (initialized)
        return;
      FontCache4.LoadFontMap();
      FontCache4.RegisterFonts(FontCache4.FindEmbeddedFonts());
      FontCache4.initialized = true;
      FontCache4.resetPending = false;
    }
  }

  /// <summary>
  /// Only clears the flag; the next EnsureInitialized reloads, overwriting entries with the same
  /// keys and leaving the rest in place.
  /// </summary>
  public static void Reset()
  {
    if (resetPending)
      return;
    FontCache4.resetPending = true;
    FontCache4.initialized = false;
  }

  internal static PdfElement GetCachedFont(string a, int b, FontStyle c)
  {
    FontCache4.EnsureInitialized();
    int key = FontCache4.ComputeHash(a, b, c);
    Dictionary<string, object> dictionary;
    lock (FontCache4.syncRoot)
      return !FontCache4.fontsByHash.TryGetValue(key, out dictionary) ? null : (PdfElement) dictionary[StringDecoder2.GetString(1579549644)];
  }

  private static void EnsureInstalledFamilies()
  {
    lock (FontCache4.syncRoot)
    {
      if (FontCache4.installedFamilies != null)
        return;
      FontCache4.installedFamilies = FontCache4.GetInstalledFamilies();
      foreach (Dictionary<string, object> dictionary in FontCache4.fontsByHash.Values)
        FontCache4.installedFamilies.Add(((PdfElement) dictionary[StringDecoder2.GetString(1579549644)]).Subject());
    }
  }

  internal static string ResolveFamilyName(string a, int b)
  {
    FontCache4.EnsureInitialized();
    FontCache4.EnsureInstalledFamilies();
    // The trailing digits are replaced by the size, e.g. "Sans12" with size 10 gives "Sans10".
    // That name is returned only if a known family equals it exactly; otherwise a is returned.
    string s = FontCache4.TrimTrailingDigits(a) + b.ToString();
    foreach (string str in FontCache4.installedFamilies)
    {
      if (str.Equals(s))
        return str;
    }
    return a;
  }

  private static List<string> GetInstalledFamilies()
  {
    List<string> stringList = new List<string>();
    // Any exception yields the names gathered so far, possibly none.
    try
    {
      using (InstalledFontCollection fontCollection = new InstalledFontCollection())
      {
        foreach (System.Drawing.FontFamily family in fontCollection.Families)
        {
          using (family)
            stringList.Add(family.Name);
        }
      }
    }
    catch (Exception)
    {
    }
    return stringList;
  }

  /// <summary>
  /// "Sans12" gives "Sans"; a string of only digits, or an empty one, comes back unchanged.
  /// </summary>
  private static string TrimTrailingDigits(string a)
  {
    string str = a;
    for (int index = a.Length - 1; index >= 0; --index)
    {
      if (!char.IsDigit(a[index]))
      {
        str = a.Substring(0, index + 1);
        break;
      }
    }
    return str;
  }

  internal static BoundsRect MeasureString(string a, FontSpec b)
  {
    FontCache4.EnsureInitialized();
    float width = 0.0f;
    // Width sums the characters and height keeps the largest, so an empty string measures 0 by -1.
    float height = -1f;
    string str = a;
    for (int index = 0; index < str.Length; ++index)
    {
      SizeF sizeF = FontCache4.MeasureChar(str[index], b);
      height = Math.Max(height, sizeF.Height);
      width += sizeF.Width;
    }
    return new BoundsRect(width, height);
  }

  private static SizeF MeasureChar(char a, FontSpec b)
  {
    // The code range's start keys the shape and its end gives the width. Both the width and the
    // shape's maximum Y are scaled by font size over ZOrder, e.g. end 500, size 12 and ZOrder 1000
    // give width 6.
    CodeRange range = b.GetFontInfo().GetSettings().GetGlyphs().GetRange(a);
    ShapeContainer shape = b.GetFontSource().GetShape(new SymbolKey((uint) range.GetStart()));
    BoundingBox2 bounds = shape.GetBounds();
    return new SizeF(range.GetEnd() * b.GetFontInfo().GetFontSize() / shape.GetZOrder(), (float) bounds.GetMaxY() * b.GetFontInfo().GetFontSize() / shape.GetZOrder());
  }

  private static void LoadFontMap()
  {
    XmlDocument xmlDocument = new XmlDocument();
    using (Stream manifestResourceStream = IntrospectionExtensions.GetTypeInfo(typeof (FontFactory3)).Assembly.GetManifestResourceStream(FontCache4.fontMapResourceName))
      xmlDocument.Load(manifestResourceStream);
    if (xmlDocument.DocumentElement == null)
      return;
    foreach (XmlNode childNode in xmlDocument.DocumentElement.ChildNodes)
    {
      if (childNode.Name == StringDecoder2.GetString(1580697115))
      {
        string innerText = childNode.Attributes[StringDecoder2.GetString(1580696750)].Value;
        foreach (XmlNode node in childNode.ChildNodes)
        {
          if (!(node.Name != StringDecoder2.GetString(1580697201)))
          {
            TextStyle3 style = new TextStyle3(innerText);
            foreach (XmlNode childNode1 in node.ChildNodes)
            {
              // Each property element needs a child node holding its text. One element name
              // registers the style in stylesByName by reference, so later properties still update
              // it. Size uses int.Parse and Style uses ParseFontStyle, and both throw on bad text.
              string innerText1 = childNode1.ChildNodes[0].InnerText;
              string name = childNode1.Name;
              if (!(name == StringDecoder2.GetString(1580696739)))
              {
                if (!(name == StringDecoder2.GetString(1580717151)))
                {
                  if (!(name == StringDecoder2.GetString(1580698838)))
                  {
                    if (name == StringDecoder2.GetString(1580696750))
                      style.FamilyName = innerText1;
                  }
                  else
                    style.Style = FontCache4.ParseFontStyle(innerText1);
                }
                else
                  style.Size = int.Parse(innerText1);
              }
              else
                FontCache4.stylesByName[innerText1] = style;
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Four decoded tokens are accepted, two of which both mean bold italic; any other text throws
  /// and aborts initialization.
  /// </summary>
  private static FontStyle ParseFontStyle(string a)
  {
    if (a == StringDecoder2.GetString(1580580566))
      return FontStyle.Regular;
    if (a == StringDecoder2.GetString(1580570268))
      return FontStyle.Bold;
    if (a == StringDecoder2.GetString(1580665426))
      return FontStyle.Italic;
    if (a == StringDecoder2.GetString(1579549661) || a == StringDecoder2.GetString(1579549679))
      return FontStyle.Bold | FontStyle.Italic;
    throw new ArgumentException(StringDecoder2.GetString(1579549689) + a + StringDecoder2.GetString(1579549599));
  }

  private static Dictionary<string, TextStyle3> FindEmbeddedFonts()
  {
    Dictionary<string, TextStyle3> fonts = new Dictionary<string, TextStyle3>();
    Assembly executingAssembly = Assembly.GetExecutingAssembly();
    string[] fontFileNames = EmbeddedResourceLister.GetResourceNames(executingAssembly);
    string str = string.Format(StringDecoder2.GetString(1580364280), (object) StringDecoder2.GetString(1580697188), (object) StringDecoder2.GetString(1579549259));
    foreach (string str1 in fontFileNames)
    {
      if (str1.StartsWith(str))
      {
        executingAssembly.GetManifestResourceStream(str1)?.Dispose();
        // The key runs from the last dot at or before Length-5 to the end. For "pre.Key.ttf" the
        // search starts at 6, finds the dot at 3 and gives "Key.ttf"; a key absent from
        // stylesByName throws.
        int index = str1.Length - 3 - 2;
        int num = str1.LastIndexOf('.', index);
        string key = str1.Substring(num + 1);
        TextStyle3 style = FontCache4.stylesByName[key];
        fonts.Add(str1, style);
      }
    }
    return fonts;
  }

  private static void RegisterFonts(Dictionary<string, TextStyle3> a)
  {
    foreach (string key in a.Keys)
    {
      TextStyle3 style = a[key];
      // Entries are hashed by the style's FontName, not its FamilyName, and an equal hash replaces
      // the earlier entry.
      int hash = FontCache4.ComputeHash(style.FontName, style.Size, style.Style);
      Dictionary<string, object> dictionary = new Dictionary<string, object>();
      dictionary[StringDecoder2.GetString(1579549293)] = (object) key;
      dictionary[StringDecoder2.GetString(1579549644)] = (object) FontCache4.LoadFontFromResource(key);
      FontCache4.fontsByHash[hash] = dictionary;
    }
  }

  internal static PdfElement GetFont(string a, int b, FontStyle c)
  {
    FontCache4.EnsureInitialized();
    // Each step runs only when the previous one gave null: exact match, size-adjusted name, map
    // file name, size 10, then a FontConfiguration font for the original name.
    PdfElement font = FontCache4.GetCachedFont(a, b, c);
    if (font != null)
      return font;
    string a1 = FontCache4.ResolveFamilyName(a, b);
    font = FontCache4.GetCachedFont(a1, b, c);
    if (font != null)
      return font;
    font = FontCache4.FindByFileName(a1, b, c);
    if (font != null)
      return font;
    font = FontCache4.FindByDefaultSize(a1, b, c);
    return font != null ? font : FontCache4.GetFallbackFont(a, c);
  }

  private static PdfElement GetFallbackFont(string a, FontStyle b)
  {
    // Keyed by the original name at size 10, so one fallback serves every size for that name and
    // style.
    int num = FontCache4.ComputeHash(a, 10, b);
    PdfElement font1;
    lock (FontCache4.syncRoot)
    {
      if (FontCache4.fallbackFonts.TryGetValue(num, out font1))
        return font1;
    }
    lock (FontCache4.syncRoot)
    {
      // Rechecked because another thread may have added the font between the two locks; loading
      // inside the lock keeps Add from meeting a duplicate key.
      if (FontCache4.fallbackFonts.TryGetValue(num, out font1))
        return font1;
      PdfElement font2;
      using (Stream fontStream = FontConfiguration.GetInstance().ResolveFont(a, b, string.Empty).GetSession().OpenStream())
        font2 = FontCache4.ReadFont(fontStream);
      FontCache4.fallbackFonts.Add(num, font2);
      return font2;
    }
  }

  /// <summary>
  /// Passes of decreasing strictness: family, size and style; then family and style; then family in
  /// regular style. The first match in dictionary order wins, and with none, a is returned.
  /// </summary>
  internal static string FindFontFile(string a, int b, FontStyle c)
  {
    FontCache4.EnsureInitialized();
    foreach (TextStyle3 style in FontCache4.stylesByName.Values)
    {
      if (style.FamilyName == a && style.Size == b && style.Style == c)
        return style.FontName;
    }
    foreach (TextStyle3 style in FontCache4.stylesByName.Values)
    {
      if (style.FamilyName == a && style.Style == c)
        return style.FontName;
    }
    foreach (TextStyle3 style in FontCache4.stylesByName.Values)
    {
      if (style.FamilyName == a && style.Style == FontStyle.Regular)
        return style.FontName;
    }
    return a;
  }

  private static PdfElement FindByFileName(string a, int b, FontStyle c)
  {
    // A match reloads the font from its resource, so each call returns a newly read PdfElement.
    int key = FontCache4.ComputeHash(FontCache4.FindFontFile(a, b, c), b, c);
    Dictionary<string, object> dictionary;
    lock (FontCache4.syncRoot)
    {
      if (!FontCache4.fontsByHash.TryGetValue(key, out dictionary))
        return null;
    }
    return FontCache4.LoadFontFromResource((string) dictionary[StringDecoder2.GetString(1579549293)]);
  }

  private static PdfElement FindByDefaultSize(string a, int b, FontStyle c)
  {
    // Size b is ignored: it tries size 10 in the requested style, then size 10 regular.
    int key = FontCache4.ComputeHash(a, 10, c);
    Dictionary<string, object> dictionary;
    lock (FontCache4.syncRoot)
    {
      if (!FontCache4.fontsByHash.TryGetValue(key, out dictionary))
      {
        key = FontCache4.ComputeHash(a, 10, FontStyle.Regular);
        if (!FontCache4.fontsByHash.TryGetValue(key, out dictionary))
          return null;
      }
    }
    return FontCache4.LoadFontFromResource((string) dictionary[StringDecoder2.GetString(1579549293)]);
  }

  /// <summary>
  /// Returns the stylesByName key of the first match among exact, regular at the same size,
  /// requested style at 10, and regular at 10; returns null if none match.
  /// </summary>
  internal static string GetFontFileName(string a, FontStyle b, float c)
  {
    FontCache4.EnsureInitialized();
    string fontFileName1 = FontCache4.FindFileName(a, b, c);
    if (fontFileName1 != null)
      return fontFileName1;
    string fontFileName2 = FontCache4.FindFileName(a, FontStyle.Regular, c);
    if (fontFileName2 != null)
      return fontFileName2;
    string fontFileName3 = FontCache4.FindFileName(a, b, 10f);
    return fontFileName3 != null ? fontFileName3 : FontCache4.FindFileName(a, FontStyle.Regular, 10f);
  }

  private static string FindFileName(string a, FontStyle b, float c)
  {
    string str = null;
    foreach (KeyValuePair<string, TextStyle3> keyValuePair in FontCache4.stylesByName)
    {
      TextStyle3 style = keyValuePair.Value;
      // Size is compared exactly, so a fractional size such as 10.5 never matches.
      if (style.FontName == a && style.Style == b && style.Size == c)
      {
        str = keyValuePair.Key;
        break;
      }
    }
    return str;
  }

  internal static ItemSettings LoadFontData(string a)
  {
    using (Stream manifestResourceStream = Environment2.OpenResource(StringDecoder2.GetString(1579549259) + a, StringDecoder2.GetString(1580697188), Assembly.GetCallingAssembly()))
    {
      // The resource, found in the calling assembly under a decoded prefix plus a, is read fully
      // into memory before parsing.
      byte[] bytes = UtilityHelpers.ReadAllBytes(manifestResourceStream);
      return new TrueTypeFontReader().Read3(new ByteArrayStream(bytes), a);
    }
  }

  internal static PdfElement LoadFontFromResource(string a)
  {
    try
    {
      using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(a))
        return FontCache4.ReadFont(manifestResourceStream);
    }
    catch (IOException)
    {
    }
    return null;
  }

  internal static PdfElement ReadFont(Stream a)
  {
    // Reads a.Length bytes from the current position, so the stream must report its length.
    return PdfElement.FromSource(new FontFile2(FontFormat.TrueType, new ByteArrayStream2(new BinaryReader(a).ReadBytes((int) a.Length))));
  }

  internal static int ComputeHash(string a, int b, FontStyle c)
  {
    // Uses unchecked arithmetic. String hash codes can differ between processes, so keys hold only
    // within one run, and distinct triples can collide.
    int hashCode = (17 * 37 + a.GetHashCode()) * 37 + b.GetHashCode();
    return hashCode * 37 + c.GetHashCode();
  }
}
