/// <summary>
/// Classifies each code point by testing fixed numeric ranges in a set order and maps the first
/// match to an integer code; spaces, punctuation, ASCII digits and anything unmatched all share
/// 998. GetSortedCodePages and GetDominantCodePage walk an ICharSequence index by index, pass each
/// code point through GetCodePage, and then either collect the codes or count them per code. The
/// two name tables are built on first use of GetCodePageName or GetCodePageId and are then shared
/// by every caller. The remap flag shifts the Indic codes up by 1000, and IsKnownCodePage accepts
/// both the plain and the shifted forms.
/// </summary>
internal sealed class CodePageResolver
{
  /// <summary>
  /// Read only by RemapCode. It starts true, so GetCodePage returns the shifted forms, for example
  /// 1315 rather than 315.
  /// </summary>
  private static bool remapEnabled = true;
  /// <summary>
  /// Code-to-name table, null until InitializeTables runs. When a code is added twice, the first
  /// name is kept.
  /// </summary>
  private static System.Collections.Generic.Dictionary<int, string> namesByCode;
  /// <summary>
  /// Name-to-code table, filled alongside namesByCode. Every name gets its own entry, so two names
  /// can resolve to the same code, as the two 410 entries do.
  /// </summary>
  private static System.Collections.Generic.Dictionary<string, int> codesByName;

  /// <summary>
  /// Matches the ASCII symbol ranges 33–47, 58–64 and 95–96, the single points 126, 215 and 247,
  /// the range 161–191 and the whole of 8192–8303. For example, 46 and 8212 return true, while 91
  /// returns false.
  /// </summary>
  public static bool IsPunctuation(int codePoint)
  {
    if (codePoint >= 33 && codePoint <= 47 || codePoint >= 58 && codePoint <= 64 || (codePoint >= 95 && codePoint <= 96 || codePoint >= 126 && codePoint <= 126 || codePoint >= 161 && codePoint <= 191) || (codePoint >= 215 && codePoint <= 215 || codePoint >= 247 && codePoint <= 247 || codePoint >= 8192 && codePoint <= 8303))
      return true;
    return false;
  }

  public static bool IsAsciiDigit(int codePoint)
  {
    // Only 48 through 57 count here, so digits of other scripts are not caught and fall through to
    // the later range tests in GetCodePage.
    if (codePoint < 48 || codePoint > 57)
      return false;
    return true;
  }

  public static bool IsHebrew(int codePoint)
  {
    // Two ranges apply: 1424–1535 and 64256–64335. Codes from 64256 to 64271 also match IsLatin,
    // which GetCodePage tests first.
    if ((codePoint < 1424 || codePoint > 1535) && (codePoint < 64256 || codePoint > 64335))
      return false;
    return true;
  }

  public static bool IsMongolian(int codePoint)
  {
    if (codePoint < 6144 || codePoint > 6319)
      return false;
    return true;
  }

  public static bool IsArabic(int codePoint)
  {
    // A code point is Arabic when it falls in any of 1536–1791, 1872–1919, 64336–65023 or
    // 65136–65279; the condition negates all four ranges at once.
    if ((codePoint < 1536 || codePoint > 1791) && ((codePoint < 1872 || codePoint > 1919) && (codePoint < 64336 || codePoint > 65023)) && (codePoint < 65136 || codePoint > 65279))
      return false;
    return true;
  }

  public static bool IsGreek(int codePoint)
  {
    if ((codePoint < 880 || codePoint > 1023) && (codePoint < 7936 || codePoint > 8191))
      return false;
    return true;
  }

  public static bool IsLatin(int codePoint)
  {
    // Covers the ASCII letters, the Latin-1 letters 192–255 except 215 and 247, and the ranges
    // 256–591, 7680–7935, 11360–11391, 42784–43007 and 64256–64271. The points 215 and 247 are
    // left to IsPunctuation.
    if ((codePoint < 65 || codePoint > 90) && (codePoint < 97 || codePoint > 122) && (codePoint < 192 || codePoint > 214) && (codePoint < 216 || codePoint > 223) && (codePoint < 224 || codePoint > 246) && (codePoint < 248 || codePoint > 255) && (codePoint < 256 || codePoint > 383) && (codePoint < 384 || codePoint > 591) && (codePoint < 7680 || codePoint > 7935) && (codePoint < 11360 || codePoint > 11391) && (codePoint < 42784 || codePoint > 43007) && (codePoint < 64256 || codePoint > 64271))
      return false;
    return true;
  }

  public static bool IsCyrillic(int codePoint)
  {
    // The first two ranges are adjacent, so together they cover 1024–1327 without a gap.
    if ((codePoint < 1024 || codePoint > 1279) && (codePoint < 1280 || codePoint > 1327) && (codePoint < 11744 || codePoint > 11775) && (codePoint < 42560 || codePoint > 42655))
      return false;
    return true;
  }

  public static bool IsGeorgian(int codePoint)
  {
    if ((codePoint < 4256 || codePoint > 4351) && (codePoint < 11520 || codePoint > 11567))
      return false;
    return true;
  }

  public static bool IsHangul(int codePoint)
  {
    if ((codePoint < 4352 || codePoint > 4607) && (codePoint < 12592 || codePoint > 12687) && (codePoint < 43360 || codePoint > 43391) && (codePoint < 44032 || codePoint > 55203) && (codePoint < 55216 || codePoint > 55295))
      return false;
    return true;
  }

  public static bool IsGurmukhi(int codePoint)
  {
    if (codePoint < 2560 || codePoint > 2687)
      return false;
    return true;
  }

  public static bool IsDevanagari(int codePoint)
  {
    if ((codePoint < 2304 || codePoint > 2431) && (codePoint < 43232 || codePoint > 43263))
      return false;
    return true;
  }

  public static bool IsGujarati(int codePoint)
  {
    if (codePoint < 2688 || codePoint > 2815)
      return false;
    return true;
  }

  public static bool IsBengali(int codePoint)
  {
    if (codePoint < 2432 || codePoint > 2559)
      return false;
    return true;
  }

  public static bool IsOriya(int codePoint)
  {
    if (codePoint < 2816 || codePoint > 2943)
      return false;
    return true;
  }

  public static bool IsTibetan(int codePoint)
  {
    if (codePoint < 3840 || codePoint > 4095)
      return false;
    return true;
  }

  public static bool IsTelugu(int codePoint)
  {
    if (codePoint < 3072 || codePoint > 3199)
      return false;
    return true;
  }

  public static bool IsTeluguBlock(int codePoint)
  {
    if (codePoint < 3200 || codePoint > 3327)
      return false;
    return true;
  }

  public static bool IsTamil(int codePoint)
  {
    if (codePoint < 2944 || codePoint > 3071)
      return false;
    return true;
  }

  public static bool IsMalayalam(int codePoint)
  {
    if (codePoint < 3328 || codePoint > 3455)
      return false;
    return true;
  }

  public static bool IsSinhala(int codePoint)
  {
    if (codePoint < 3456 || codePoint > 3583)
      return false;
    return true;
  }

  public static bool IsMyanmar(int codePoint)
  {
    if ((codePoint < 4096 || codePoint > 4255) && (codePoint < 43616 || codePoint > 43647))
      return false;
    return true;
  }

  public static bool IsThai(int codePoint)
  {
    if (codePoint < 3584 || codePoint > 3711)
      return false;
    return true;
  }

  public static bool IsKhmer(int codePoint)
  {
    if ((codePoint < 6016 || codePoint > 6143) && (codePoint < 6624 || codePoint > 6655))
      return false;
    return true;
  }

  public static bool IsLao(int codePoint)
  {
    if (codePoint < 3712 || codePoint > 3839)
      return false;
    return true;
  }

  public static bool IsEthiopic(int codePoint)
  {
    if ((codePoint < 4608 || codePoint > 4991) && (codePoint < 4992 || codePoint > 5023) && (codePoint < 11648 || codePoint > 11743) && (codePoint < 43776 || codePoint > 43823))
      return false;
    return true;
  }

  public static bool IsCjkIdeograph(int codePoint)
  {
    // Half of these ranges lie above 65535, so they can only match when the caller passes a full
    // code point rather than a single UTF-16 unit.
    if ((codePoint < 13312 || codePoint > 19903) && (codePoint < 19968 || codePoint > 40959) && (codePoint < 63744 || codePoint > 64255) && (codePoint < 131072 || codePoint > 173791) && (codePoint < 173824 || codePoint > 177983) && (codePoint < 194560 || codePoint > 195103))
      return false;
    return true;
  }

  public static bool IsBopomofo(int codePoint)
  {
    if (codePoint < 12544 || codePoint > 12591)
      return false;
    return true;
  }

  public static bool IsHiragana(int codePoint)
  {
    if (codePoint < 12352 || codePoint > 12447)
      return false;
    return true;
  }

  public static bool IsKatakana(int codePoint)
  {
    if ((codePoint < 12448 || codePoint > 12543) && (codePoint < 12784 || codePoint > 12799))
      return false;
    return true;
  }

  public static int GetCodePage(int codePoint)
  {
    // The tests run in a fixed order and the first match wins, so overlapping ranges go to the
    // earlier script. For example, 64260 is in both the Latin and Hebrew ranges and returns 215.
    // The space, punctuation and digit checks come before every script test, so a comma (44)
    // yields 998 and never reaches IsLatin.
    if (XfaTextEscaper.IsAnySpace(codePoint))
      return 998;
    if (IsPunctuation(codePoint))
      return 998;
    if (IsAsciiDigit(codePoint))
      return 998;
    if (IsLatin(codePoint))
      return 215;
    if (IsCyrillic(codePoint))
      return 220;
    if (IsGreek(codePoint))
      return 200;
    if (IsCjkIdeograph(codePoint))
      return 500;
    if (IsBopomofo(codePoint))
      return 285;
    // Hiragana and Katakana share code 410.
    if (IsKatakana(codePoint) || IsHiragana(codePoint))
      return 410;
    if (IsHangul(codePoint))
      return 286;
    if (IsArabic(codePoint))
      return 160;
    if (IsHebrew(codePoint))
      return 125;
    if (IsMongolian(codePoint))
      return 145;
    if (IsGeorgian(codePoint))
      return 240;
    // Only the Indic codes go through RemapCode. With remapping on, Gurmukhi gives 310 + 1000 =
    // 1310, while Tibetan, Sinhala and the scripts after them return their plain codes.
    if (IsGurmukhi(codePoint))
      return RemapCode(310);
    if (IsDevanagari(codePoint))
      return RemapCode(315);
    if (IsGujarati(codePoint))
      return RemapCode(320);
    if (IsBengali(codePoint))
      return RemapCode(326);
    if (IsOriya(codePoint))
      return RemapCode(327);
    if (IsTibetan(codePoint))
      return 330;
    if (IsTelugu(codePoint))
      return RemapCode(340);
    if (IsTeluguBlock(codePoint))
      return RemapCode(345);
    if (IsTamil(codePoint))
      return RemapCode(346);
    if (IsMalayalam(codePoint))
      return RemapCode(347);
    if (IsSinhala(codePoint))
      return 348;
    if (IsMyanmar(codePoint))
      return 350;
    if (IsThai(codePoint))
      return 352;
    if (IsKhmer(codePoint))
      return 355;
    if (IsLao(codePoint))
      return 356;
    // Ethiopic is the last test, and anything left over falls back to 998.
    return IsEthiopic(codePoint) ? 430 : 998;
  }

  /// <summary>
  /// Adds 1000 to codes below 1000 when remapping is on and leaves codes of 1000 or above
  /// unchanged, so applying it twice does no harm: 315 becomes 1315, and 1315 stays 1315. With
  /// remapping off, the input comes back as given.
  /// </summary>
  public static int RemapCode(int code)
  {
    if (!remapEnabled)
      return code;
    if (code >= 1000)
      return code;
    return code + 1000;
  }

  /// <summary>
  /// Produces one code per index of text, keeping duplicates, sorted in ascending order. Codes 215,
  /// 998, 215 give [215, 215, 998], and an empty sequence gives an empty array.
  /// </summary>
  public static int[] GetSortedCodePages(ICharSequence text)
  {
    System.Collections.Generic.List<int> intList = new System.Collections.Generic.List<int>();
    int index = 0;
    // The length is read once, before the loop, so the text must not change length while the loop
    // runs.
    for (int length = text.GetLength(); index < length; ++index)
      intList.Add(CodePageResolver.GetCodePage(text.CodePointAt(index)));
    // The list is copied into an exactly sized array so that Array.Sort can order it in place
    // before it is returned.
    int[] numArray = new int[intList.Count];
    int position = 0;
    foreach (int code in intList)
      numArray[position++] = code;
    System.Array.Sort<int>(numArray);
    return numArray;
  }

  /// <summary>
  /// Counts how often each code appears and returns the code with the highest count, ignoring 998
  /// and 999. If no other code is present, including when the text is empty, it returns 998.
  /// </summary>
  public static int GetDominantCodePage(ICharSequence text)
  {
    System.Collections.Generic.Dictionary<int, int> dictionary = new System.Collections.Generic.Dictionary<int, int>();
    int index = 0;
    for (int length = text.GetLength(); index < length; ++index)
    {
      int codePoint = text.CodePointAt(index);
      int script = CodePageResolver.GetCodePage(codePoint);
      int key = script;
      // The first occurrence of a code stores 0 and each later one adds 1, so a code seen three
      // times holds 2. Every code is offset by the same amount, so comparisons between codes are
      // unaffected.
      if (dictionary.ContainsKey(key))
      {
        int count = dictionary[key];
        dictionary[key] = count + 1;
      }
      else
        dictionary.Add(key, 0);
    }
    int dominant = -1;
    int maxCount = -1;
    foreach (System.Collections.Generic.KeyValuePair<int, int> keyValuePair in dictionary)
    {
      int codePage = keyValuePair.Key;
      // Codes 998 and 999 never take part in the ranking, so a single Latin letter among many
      // spaces still makes 215 the result.
      if (codePage == 998 || codePage == 999)
        continue;
      int count = keyValuePair.Value;
      // Strict greater-than keeps the first code reached on a tie, and the Dictionary enumeration
      // order decides which code that is.
      if (count > maxCount)
      {
        maxCount = count;
        dominant = codePage;
      }
    }
    // dominant is still -1 when every code seen was 998 or 999, or when the text was empty.
    if (dominant < 0)
      dominant = 998;
    return dominant;
  }

  /// <summary>
  /// Resolves the name with GetCodePageId first. An unknown name becomes 998, which the integer
  /// overload rejects.
  /// </summary>
  public static bool IsKnownCodePage(string name) => CodePageResolver.IsKnownCodePage(CodePageResolver.GetCodePageId(name));

  /// <summary>
  /// Accepts the Indic codes in both their plain and 1000-shifted forms, plus 350 in plain form
  /// only. Every other code, including 215 and 998, returns false.
  /// </summary>
  public static bool IsKnownCodePage(int codePage)
  {
    switch (codePage)
    {
      case 310:
      case 315:
      case 320:
      case 326:
      case 327:
      case 340:
      case 345:
      case 346:
      case 347:
      case 350:
      case 1310:
      case 1315:
      case 1320:
      case 1326:
      case 1327:
      case 1340:
      case 1345:
      case 1346:
      case 1347:
        return true;
      default:
        return false;
    }
  }

  public static string GetCodePageName(int codePage)
  {
    // Returns an empty string both for an unmapped code and when the table is null. For example,
    // 310 and 1310 each have their own name, and 410 yields the name from its first entry.
    System.Collections.Generic.Dictionary<int, string> testCode = CodePageResolver.GetNamesByCode();
    if (testCode != null)
    {
      if (testCode.ContainsKey(codePage))
      {
        string group = testCode[codePage];
        return group;
      }
      return string.Empty;
    }
    return string.Empty;
  }

  public static int GetCodePageId(string name)
  {
    // An unknown name maps to 998, the same code GetCodePage gives to spaces, punctuation and
    // unmatched characters, so the result alone does not tell the two cases apart.
    System.Collections.Generic.Dictionary<string, int> dictionary = CodePageResolver.GetCodesByName();
    if (dictionary != null)
    {
      if (dictionary.ContainsKey(name))
        return dictionary[name];
      return 998;
    }
    return 998;
  }

  /// <summary>
  /// Skips the code-to-name entry when the code is already present but always adds the name-to-code
  /// entry. Names must therefore be unique, or Dictionary.Add throws ArgumentException.
  /// </summary>
  private static void AddCodePage(
    System.Collections.Generic.Dictionary<int, string> names,
    System.Collections.Generic.Dictionary<string, int> codes,
    int code,
    string name)
  {
    if (!names.ContainsKey(code))
      names.Add(code, name);
    codes.Add(name, code);
  }

  private static void InitializeTables()
  {
    // Both tables are filled as locals and assigned to the static fields only after every entry
    // has been added. The fields stay null until then, and a throw during filling leaves them
    // null.
    System.Collections.Generic.Dictionary<int, string> dictionary1 = new System.Collections.Generic.Dictionary<int, string>();
    System.Collections.Generic.Dictionary<string, int> dictionary2 = new System.Collections.Generic.Dictionary<string, int>();
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 125, StringTable5.Lookup(-844903790));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 145, StringTable5.Lookup(-843587617));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 160, StringTable5.Lookup(-844788769));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 200, StringTable5.Lookup(-843587612));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 215, StringTable5.Lookup(-844788975));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 220, StringTable5.Lookup(-843587607));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 240, StringTable5.Lookup(-843587586));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 285, StringTable5.Lookup(-843587709));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 286, StringTable5.Lookup(-843587704));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 310, StringTable5.Lookup(-843587683));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1310, StringTable5.Lookup(-843587678));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 315, StringTable5.Lookup(-844788949));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1315, StringTable5.Lookup(-844788954));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 320, StringTable5.Lookup(-843587657));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1320, StringTable5.Lookup(-843587652));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 326, StringTable5.Lookup(-843589567));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1326, StringTable5.Lookup(-843589546));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 327, StringTable5.Lookup(-843589541));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1327, StringTable5.Lookup(-843589536));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 330, StringTable5.Lookup(-843589515));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 340, StringTable5.Lookup(-844788944));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1340, StringTable5.Lookup(-844788795));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 345, StringTable5.Lookup(-843589510));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1345, StringTable5.Lookup(-843589617));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 346, StringTable5.Lookup(-843589612));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1346, StringTable5.Lookup(-843589607));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 347, StringTable5.Lookup(-843589586));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 1347, StringTable5.Lookup(-843589581));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 348, StringTable5.Lookup(-843589576));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 350, StringTable5.Lookup(-843589427));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 352, StringTable5.Lookup(-844788790));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 355, StringTable5.Lookup(-843589422));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 356, StringTable5.Lookup(-843589401));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 410, StringTable5.Lookup(-843589396));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 430, StringTable5.Lookup(-843589391));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 500, StringTable5.Lookup(-843589498));
    // This second entry for 410 adds another name that resolves to 410, while namesByCode keeps
    // the name from the earlier 410 entry.
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 410, StringTable5.Lookup(-843589493));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 995, StringTable5.Lookup(-843589488));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 996, StringTable5.Lookup(-843589467));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 998, StringTable5.Lookup(-843589462));
    CodePageResolver.AddCodePage(dictionary1, dictionary2, 999, StringTable5.Lookup(-843589441));
    CodePageResolver.namesByCode = dictionary1;
    CodePageResolver.codesByName = dictionary2;
  }

  /// <summary>
  /// Builds the tables on the first call. Both fields are assigned together, so a null in either
  /// one means neither has been set, and either getter may trigger the build.
  /// </summary>
  private static System.Collections.Generic.Dictionary<int, string> GetNamesByCode()
  {
    if (CodePageResolver.namesByCode == null)
      CodePageResolver.InitializeTables();
    return CodePageResolver.namesByCode;
  }

  private static System.Collections.Generic.Dictionary<string, int> GetCodesByName()
  {
    if (CodePageResolver.codesByName == null)
      CodePageResolver.InitializeTables();
    return CodePageResolver.codesByName;
  }
}
