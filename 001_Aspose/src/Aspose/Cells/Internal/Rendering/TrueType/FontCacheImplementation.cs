/*
 * Builds and caches TrueType fonts from the font data passed to the constructor, turning a
 * requested family name into a parsed TTFont through a chain of fallbacks. The constructor parses
 * every FontData into entries keyed by full name, and merges in the alternate family names each
 * file reports. A request first translates the name to its English form, then reads the matching
 * entries into a TTFontFamily, which picks a font by style. FetchFont adds a cache per name, style
 * and exactness in front of this path, and the FindFont overloads walk candidate families to find
 * one whose glyphs cover the given characters. Most caches are read without a lock and checked
 * again inside one before an entry is built, so concurrent callers do not build the same entry
 * twice.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    /// <summary>
    /// All state is per instance, except the embedded fallback font, which is static and shared by
    /// every instance.
    /// </summary>
    class FontCacheImplementation
    {
        /// <summary>
        /// Font entries keyed by full name. It is built once in the constructor and afterwards only
        /// read, by ReadFamily, which scans all its values each time it loads a family.
        /// </summary>
        private SortedStringList mAvailableFontEntries;
        /// <summary>
        /// Maps a family name to its TTFontFamily and is filled lazily by FindOrLoadFont. A family
        /// whose read throws is not stored, so it is read again on the next request.
        /// </summary>
        private Hashtable mFamiliesCache = PalCollectionUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Holds the seven families that FindOrLoadFont preloads on its first call; FindFont(style,
        /// text) tries them in sorted key order before any other family. The field is replaced by a
        /// filled list rather than filled in place, so a reader without the lock sees it either
        /// empty or loaded.
        /// </summary>
        private SortedList mFamiliesConstantCache = PalCollectionUtil.CreateCaseInsensitiveSortedList();
        /// <summary>
        /// Maps each family name reported by the font files to a hashtable used only as a set of
        /// its other names, whose values are always 0. GetEnglishFamilyName returns the outer key
        /// for any name found in a set, and FindFont uses the outer keys as its candidate families.
        /// </summary>
        private Hashtable mFamilyNames = PalCollectionUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Maps a localized name to an English name. It is seeded in the constructor and extended
        /// by GetEnglishFamilyName, which also stores a name as its own translation when no match
        /// is found.
        /// </summary>
        private Hashtable mEnglishNameMap = PalCollectionUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Embedded last-resort font, loaded on first use and shared by every instance.
        /// </summary>
        private static TTFont gInteralTTFont = null;
        private static Object gInternalTTFontLoadLock = new Object();
        /// <summary>
        /// Results of FetchFont, keyed by the requested name, the numeric style and T or F for
        /// exactness. Results reached through a fallback are stored too.
        /// </summary>
        protected readonly Hashtable mTTFontCache = PalCollectionUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Keyed by the family name, size and style together.
        /// </summary>
        private readonly Hashtable mGlyphsFontCache = PalCollectionUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Maps a requested name plus numeric style to the family name that FetchFont actually
        /// resolved, so FetchGlyphsFont resolves each pair once.
        /// </summary>
        private readonly Hashtable mFetchedFontNameCache = PalCollectionUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// One PrivateFontCollection per FontData object, built by GetNetPrivateFontCollection and
        /// reused on later calls.
        /// </summary>
        private readonly Hashtable mPrivateFontCollections = new Hashtable();
        /// <summary>
        /// Family used by GetDefaultFont and by every default fallback step in FetchFont.
        /// </summary>
        const string DefaultFontName = "Arial";
        /// <summary>
        /// Lazily loads the embedded font with double-checked locking on a dedicated lock object.
        /// If LoadInternalFont throws, nothing is stored and the next access tries again.
        /// </summary>
        private static TTFont InternalTTFont
        {
            get
            {
                if (gInteralTTFont == null)
                {
                    lock (gInternalTTFontLoadLock)
                    {
                        if (gInteralTTFont == null)
                        {
                            gInteralTTFont = LoadInternalFont();
                        }
                    }
                }

                return gInteralTTFont;
            }
        }

        /// <summary>
        /// Seeds the table of localized names, then loads the supplied font data. Field
        /// initializers have already created mFamilyNames, which LoadAvailableFontEntries fills.
        /// </summary>
        [JavaThrows(false)]
        internal FontCacheImplementation(FontData[] availableFontsData)
        {
            // These fixed translations are checked before any scan of the font files; for example,
            // a request for 宋体 becomes SimSun without consulting mFamilyNames.
            mEnglishNameMap["MS Sans Serif"] = "Microsoft Sans Serif";
            mEnglishNameMap["Calibri"] = "Calibri";
            mEnglishNameMap[DefaultFontName] = DefaultFontName;
            mEnglishNameMap["等线 Light"] = "DengXian Light";
            mEnglishNameMap["游ゴシック Medium"] = "Yu Gothic Medium";
            mEnglishNameMap["楷体"] = "KaiTi";
            mEnglishNameMap["新宋体"] = "NSimSun";
            mEnglishNameMap["宋体"] = "SimSun";
            mEnglishNameMap["ＭＳ 明朝"] = "MS Mincho";
            mEnglishNameMap["ＭＳ Ｐ明朝"] = "MS PMincho";
            mEnglishNameMap["仿宋"] = "FangSong";
            mEnglishNameMap["ＭＳ ゴシック"] = "MS Gothic";
            mEnglishNameMap["ＭＳ Ｐゴシック"] = "MS PGothic";
            mEnglishNameMap["微软雅黑 Light"] = "Microsoft YaHei Light";
            mEnglishNameMap["מרים"] = "Miriam CLM";
            mEnglishNameMap["BIZ UDP明朝 Medium"] = "BIZ UDPMincho Medium";
            mEnglishNameMap["BIZ UD明朝 Medium"] = "BIZ UDMincho Medium";
            mEnglishNameMap["メイリオ"] = "Meiryo";
            mEnglishNameMap["游明朝"] = "Yu Mincho";
            mEnglishNameMap["方正姚体"] = "FZYaoTi";
            mEnglishNameMap["標楷體"] = "DFKai-SB";
            mEnglishNameMap["等线"] = "DengXian";
            mEnglishNameMap["바탕체"] = "BatangChe";
            mEnglishNameMap["궁서체"] = "GungsuhChe";
            mEnglishNameMap["궁서"] = "Gungsuh";
            mEnglishNameMap["바탕"] = "Batang";
            mEnglishNameMap["新細明體-ExtB"] = "PMingLiU-ExtB";
            mEnglishNameMap["細明體_HKSCS-ExtB"] = "MingLiU_HKSCS-ExtB";
            mEnglishNameMap["細明體-ExtB"] = "MingLiU-ExtB";
            mEnglishNameMap["微軟正黑體"] = "Microsoft JhengHei";
            mEnglishNameMap["맑은 고딕 Semilight"] = "Malgun Gothic Semilight";
            mEnglishNameMap["华文琥珀"] = "STHupo";
            mEnglishNameMap["华文楷体"] = "STKaiti";
            mEnglishNameMap["BIZ UDPゴシック"] = "BIZ UDPGothic";
            mEnglishNameMap["BIZ UDゴシック"] = "BIZ UDGothic";
            mEnglishNameMap["微软雅黑"] = "Microsoft YaHei";
            mEnglishNameMap["华文宋体"] = "STSong";
            mEnglishNameMap["IPAmj明朝"] = "IPAmjMincho";
            mEnglishNameMap["맑은 고딕"] = "Malgun Gothic";
            mEnglishNameMap["华文仿宋"] = "STFangsong";
            mEnglishNameMap["UD デジタル 教科書体 N-B"] = "UD Digi Kyokasho N-B";
            mEnglishNameMap["UD デジタル 教科書体 NP-B"] = "UD Digi Kyokasho NP-B";
            mEnglishNameMap["UD デジタル 教科書体 NK-B"] = "UD Digi Kyokasho NK-B";
            mEnglishNameMap["黑体"] = "SimHei";
            mEnglishNameMap["隶书"] = "LiSu";
            mEnglishNameMap["游ゴシック"] = "Yu Gothic";
            mEnglishNameMap["游明朝 Demibold"] = "Yu Mincho Demibold";
            mEnglishNameMap["幼圆"] = "YouYuan";
            mEnglishNameMap["돋움체"] = "DotumChe";
            mEnglishNameMap["돋움"] = "Dotum";
            mEnglishNameMap["굴림체"] = "GulimChe";
            mEnglishNameMap["굴림"] = "Gulim";
            mEnglishNameMap["方正书宋_GBK"] = "FZShuSong-Z01";
            mEnglishNameMap["华文隶书"] = "STLiti";
            mEnglishNameMap["方正舒体"] = "FZShuTi";
            mEnglishNameMap["UD デジタル 教科書体 NP-R"] = "UD Digi Kyokasho NP-R";
            mEnglishNameMap["UD デジタル 教科書体 N-R"] = "UD Digi Kyokasho N-R";
            mEnglishNameMap["UD デジタル 教科書体 NK-R"] = "UD Digi Kyokasho NK-R";
            mEnglishNameMap["游明朝 Light"] = "Yu Mincho Light";
            mEnglishNameMap["华文行楷"] = "STXingkai";
            mEnglishNameMap["华文新魏"] = "STXinwei";
            mEnglishNameMap["华文细黑"] = "STXihei";
            mEnglishNameMap["細明體"] = "MingLiU";
            mEnglishNameMap["細明體_HKSCS"] = "MingLiU_HKSCS";
            mEnglishNameMap["新細明體"] = "PMingLiU";
            mEnglishNameMap["华文彩云"] = "STCaiyun";
            mEnglishNameMap["游ゴシック Light"] = "Yu Gothic Light";
            mEnglishNameMap["华文中宋"] = "STZhongsong";
            mEnglishNameMap["微軟正黑體 Light"] = "Microsoft JhengHei Light";
            mEnglishNameMap["HGｺﾞｼｯｸE"] = "HGGothicE";
            mEnglishNameMap["HG丸ｺﾞｼｯｸM-PRO"] = "HGMaruGothicMPRO";
            mEnglishNameMap["HGPｺﾞｼｯｸE"] = "HGPGothicE";
            mEnglishNameMap["HGP創英角ｺﾞｼｯｸUB"] = "HGPSoeiKakugothicUB";
            mEnglishNameMap["HG創英角ｺﾞｼｯｸUB"] = "HGSoeiKakugothicUB";
            mEnglishNameMap["HGS創英角ｺﾞｼｯｸUB"] = "HGSSoeiKakugothicUB";
            mEnglishNameMap["IPAゴシック"] = "IPAGothic";
            mEnglishNameMap["IPA P明朝"] = "IPAPMincho";

            // Runs last, so the entry list and the family name sets exist before any font request.
            mAvailableFontEntries = LoadAvailableFontEntries(availableFontsData);
        }
        /// <summary>
        /// Parses each FontData into font entries and family names. A FontData that throws while
        /// being parsed is logged and skipped, so one bad file does not stop the others from
        /// loading.
        /// </summary>
        [JavaThrows(false)]
        private SortedStringList LoadAvailableFontEntries(FontData[] availableFontsData)
        {
            SortedStringList result = new SortedStringList(false);
            foreach (FontData fdata in availableFontsData)
            {
                try
                {
                    TTFontFiler ff = new TTFontFiler();

                    // The extractFontEntries function can sometimes return null (hence the test below)
                    FontEntry[] fentries = ff.ExtractFontEntries(fdata);
                    if (fentries != null)
                    {
                        foreach (FontEntry entry in fentries)
                        {
                            // The FontData is shared by all of its entries, so this leaves IsTtc
                            // set from the last entry read.
                            fdata.IsTtc = entry.IsTtc;
                            // An earlier entry with the same full name is kept unless the new
                            // entry comes from a collection. For example, a standalone file seen
                            // after a TTC with the same full name is dropped, while a TTC entry
                            // replaces whatever came before it.
                            FontEntry preEntry = (FontEntry) result[entry.FullName];
                            //if previous font with a same name is not a collection font 
                            //(because font collections can contain multiple fonts with the same name)
                            //then not overwrite this font
                            if (preEntry == null || entry.IsTtc)
                            {
                                result[entry.FullName] = entry;
                            }
                        }

                        //Adding all available family names to memory
                        Hashtable source = ff.GetAllFamilyNames();
                        // Merges this file's names into the shared sets, so a family seen in
                        // several files ends up with the union of all their alternate names.
                        lock (mFamilyNames)
                        {
                            
                            foreach(Object key in source.Keys)
                            {
                                if (!mFamilyNames.ContainsKey(key))
                                {
                                    mFamilyNames[key]=PalCollectionUtil.CreateCaseInsensitiveHashtable();
                                }
                                Hashtable target = (Hashtable)mFamilyNames[key];
                                Hashtable enKeys = (Hashtable)source[key];
                                // A family with no alternate names still gets an empty set, which
                                // GetEnglishFamilyName skips.
                                if (enKeys != null)
                                {
                                    foreach (Object enKey in enKeys.Keys)
                                    {
                                        target[enKey] = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    PalDebugUtil.Debug(e);
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up the family name exactly as given, without the English translation or the
        /// per-request cache that FetchFont adds. It can return null, for example when reading the
        /// family throws.
        /// </summary>
        public TTFont GetFont(String familyName, System.Drawing.FontStyle style, bool isExactStyle)
        {
            TTFont result =  FindOrLoadFont(familyName, style, isExactStyle);
            return result;
        }

        /// <summary>
        /// Same as GetFont, but for the default family name.
        /// </summary>
        public TTFont GetDefaultFont(System.Drawing.FontStyle style, bool isExactStyle)
        {
            return FindOrLoadFont(DefaultFontName, style, isExactStyle);
        }

        /// <summary>
        /// Reads the family once into mFamiliesCache, makes sure the preloaded family list exists,
        /// then lets the family choose a font for the style. The first call also pays for reading
        /// the seven preloaded families.
        /// </summary>
        private TTFont FindOrLoadFont(String familyName, System.Drawing.FontStyle style, bool isExactStyle)
        {
            TTFontFamily ff = (TTFontFamily)mFamiliesCache[familyName];
            if (ff == null)
            {
                lock (mFamiliesCache)
                {
                    ff = (TTFontFamily)mFamiliesCache[familyName];
                    if (ff == null)
                    {
                        try
                        {
                            ff = ReadFamily(familyName);
                            mFamiliesCache[familyName] = ff;
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    }
                }
            }

            // Preloads a fixed list of families for FindFont(style, text). The list is built
            // locally and published in one assignment.
            if (mFamiliesConstantCache.Count == 0)
            {
                lock (mFamiliesConstantCache)
                {
                    if (mFamiliesConstantCache.Count == 0)
                    {
                        SortedList constantCache = PalCollectionUtil.CreateCaseInsensitiveSortedList();
                        try
                        {
                            TTFontFamily tff = ReadFamily("SimSun");
                            constantCache["SimSun"] = tff;
                            tff = ReadFamily("BIZ UDGothic");
                            constantCache["BIZ UDGothic"] = tff;
                            tff = ReadFamily("MingliU");
                            constantCache["MingliU"] = tff;
                            tff = ReadFamily("Dotum");
                            constantCache["Dotum"] = tff;
                            tff = ReadFamily("STFangsong");
                            constantCache["STFangsong"] = tff;
                            tff = ReadFamily("Segoe UI Light");
                            constantCache["Segoe UI Light"] = tff;
                            tff = ReadFamily("Segoe UI Symbol");
                            constantCache["Segoe UI Symbol"] = tff;
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                        finally
                        {
                            // If a read throws, this call returns null, and the families read
                            // before the throw are still published here. Once the list is
                            // non-empty, the preload is not attempted again.
                            if (constantCache.Count > 0)
                            {
                                mFamiliesConstantCache = constantCache;
                            }
                        }
                    }
                }
            }

            return ff.GetFont(style, isExactStyle);
        }

        /// <summary>
        /// Adds to a new family every entry whose family name matches case-insensitively, parsing
        /// each file at this point. Only when none matches does it fall back to entries whose full
        /// name matches, so a request such as Arial Bold can still find a face stored under its
        /// full name. With no match at all, the returned family is empty.
        /// </summary>
        private TTFontFamily ReadFamily(String familyName)
        {
            TTFontFamily ff = new TTFontFamily(familyName);
            bool exactFamilyName = false;
            foreach (FontEntry fe in mAvailableFontEntries.GetValueList())
            {
                if (!PalString.EqualsIgnoreCase(familyName, fe.FamilyName))
                {
                    continue;
                }
                exactFamilyName = true;
                TTFontFiler ttf = new TTFontFiler();
                TTFont font = ttf.Read(fe.Data, fe.FullName);
                ff.Add(font);
            }
            if (!exactFamilyName)
            {
                foreach (FontEntry fe in mAvailableFontEntries.GetValueList())
                {
                    if (!PalString.EqualsIgnoreCase(familyName, fe.FullName))
                    {
                        continue;
                    }
                    TTFontFiler ttf = new TTFontFiler();
                    TTFont font = ttf.Read(fe.Data, fe.FullName);
                    ff.Add(font);
                }
            }

            return ff;
        }

        /// <summary>
        /// Maps a possibly localized family name to the name used as a family key, trying the fixed
        /// table first and then the alternate-name sets gathered from the font files. Every answer,
        /// including a name left unchanged, is stored in mEnglishNameMap, so each distinct name is
        /// scanned at most once.
        /// </summary>
        internal string GetEnglishFamilyName(string originalFamilyName)
        {
            // Strips NUL characters from both ends so that padded names match the table; a null
            // argument throws here.
            originalFamilyName = originalFamilyName.Trim('\0');
            string englishName = (String) mEnglishNameMap[originalFamilyName];
            if (englishName == null)
            {
                lock (mEnglishNameMap)
                {
                    englishName = (String)mEnglishNameMap[originalFamilyName];
                    if (englishName == null)
                    {
                        // Hashtable key order is unspecified, so when a name sits in several sets,
                        // which family is returned is not fixed.
                        foreach (Object key in mFamilyNames.Keys)
                        {
                            Hashtable enKeys = (Hashtable)mFamilyNames[key];
                            if (enKeys.Count == 0)
                            {
                                continue;
                            }

                            if (enKeys.Contains(originalFamilyName))
                            {
                                englishName = key.ToString();
                                break;
                            }
                        }

                        if (englishName != null && englishName.Length>0)
                        {
                            mEnglishNameMap[originalFamilyName] = englishName;
                        }
                        else
                        {
                            // With no match, the name maps to itself, so later calls for it skip
                            // the scan.
                            englishName = originalFamilyName;
                            mEnglishNameMap[originalFamilyName] = englishName;
                        }
                    }
                }
            }
            return englishName;
        }

        /// <summary>
        /// Walks a fallback chain and caches the outcome under the original request, so a failing
        /// name costs the full chain only once. The order is: the translated name; on an exception,
        /// the default family; on null, either Arial Unicode MS followed by the default (when
        /// PdfOptions.IsInHosting) or just the default; and finally the embedded internal font.
        /// </summary>
        internal TTFont FetchFont(string familyName, System.Drawing.FontStyle style, bool isExactStyle)
        {
            // Any family name starting with this prefix is served by Wingdings instead.
            if(familyName.StartsWith("UNHCR_Map_"))
            {
                familyName = "Wingdings";
            }
            // For example, family Arial with FontStyle.Bold (1) and no exact match gives the key
            // Arial1F. The key uses the name before translation, so a localized name and its
            // English form get separate entries that can hold the same font.
            String fontKey = familyName + PalFormatter.IntToStr((int)style) + (isExactStyle ? "T" : "F");
            TTFont font = (TTFont)mTTFontCache[fontKey];
            if (font == null)
            {
                lock (mTTFontCache)
                {
                    font = (TTFont)mTTFontCache[fontKey];
                    if (font == null)
                    {
                        try
                        {
                            font = GetFont(GetEnglishFamilyName(familyName), style, isExactStyle);
                        }
                        catch
                        {
                            font = GetDefaultFont(style, isExactStyle);
                        }
                        if (font == null)
                        {
                            if (PdfOptions.IsInHosting)
                            {
                                font = GetFont("Arial Unicode MS", style, isExactStyle);
                                if (font == null)
                                {
                                    font = GetDefaultFont(style, isExactStyle);
                                }
                            }
                            else
                            {
                                font = GetDefaultFont(style, isExactStyle);
                            }
                            
                        }
                        if (font == null)
                        {
                            font = InternalTTFont;
                        }
                        mTTFontCache[fontKey] = font;
                    }
                }
           
            }

            return font;

        }

        /// <summary>
        /// Resolves the requested name and style to a real family name, then returns one GlyphsFont
        /// per real family, size and style. Requests with different names that fall back to the
        /// same family therefore share one GlyphsFont.
        /// </summary>
        public GlyphsFont FetchGlyphsFont(string name, float sizeInPoints, System.Drawing.FontStyle style)
        {
            string fontKey = name + PalFormatter.IntToStr((int)style);
            string realFontName = (string)mFetchedFontNameCache[fontKey];
            // An empty cached name counts as missing and is resolved again.
            if (realFontName == null || realFontName.Length == 0)
            {
                lock (mFetchedFontNameCache)
                {
                    realFontName = (string)mFetchedFontNameCache[fontKey];
                    if (realFontName == null || realFontName.Length == 0)
                    {
                        // Resolution goes through FontConfigsHelper.GetFontCache() rather than
                        // this instance's FetchFont, and always asks for non-exact style matching.
                        TTFont font = FontConfigsHelper.GetFontCache().FetchFont(name,style, false);
                        realFontName = font.FamilyName;
                        mFetchedFontNameCache[fontKey] = realFontName;
                    }
                }
            }
            
            // For example, Arial at 10.5 points in bold gives the key Arial|10.5|1. The R format
            // round-trips the float, so sizes that differ only in late digits still get separate
            // keys, and the invariant culture keeps the decimal point fixed whatever the thread
            // culture.
            string hash = realFontName + "|" + sizeInPoints.ToString("R", CultureInfo.InvariantCulture) + "|" + PalFormatter.IntToStr((int)style);
            GlyphsFont gf = (GlyphsFont) mGlyphsFontCache[hash];
            if (gf == null)
            {
                lock (mGlyphsFontCache)
                {
                    gf = (GlyphsFont)mGlyphsFontCache[hash];
                    if (gf == null)
                    {
                        gf = new GlyphsFont(realFontName, sizeInPoints, style);
                        mGlyphsFontCache[hash] = gf;
                    }
                }
            }
            return gf;
        }

        private static int GetFontHash(string name, float sizeInPoints, System.Drawing.FontStyle style)
        {
            return name.GetHashCode() ^ sizeInPoints.GetHashCode() ^ (int)style;
        }

        /// <summary>
        /// Builds a GDI+ private collection holding the raw bytes of one FontData and caches it by
        /// that FontData object, all under one lock. The bytes are copied into CoTaskMem memory for
        /// AddMemoryFont, and that block is freed in the finally block whatever happens. If adding
        /// fails, the half-built collection is disposed and the exception rethrown, so nothing is
        /// cached.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public PrivateFontCollection GetNetPrivateFontCollection(FontData data)
        {
            PrivateFontCollection result;
            lock (mPrivateFontCollections)
            {
                result = (PrivateFontCollection) mPrivateFontCollections[data];
                if (result == null)
                {
                    result = new PrivateFontCollection();
                    using (Stream fontStream = data.OpenStream())
                    {
                        byte[] gcharr = new byte[fontStream.Length];
                        fontStream.Read(gcharr, 0, gcharr.Length);

                        IntPtr pFont = Marshal.AllocCoTaskMem(gcharr.Length);
                        try
                        {
                            Marshal.Copy(gcharr, 0, pFont, gcharr.Length);
                            result.AddMemoryFont(pFont, gcharr.Length);
                        }
                        catch
                        {
                            result.Dispose();
                            throw;
                        }
                        finally
                        {
                            Marshal.FreeCoTaskMem(pFont);
                        }
                    }
                    mPrivateFontCollections[data] = result;
                }
            }
            return result;
        }

        /// <summary>
        /// Tries each family from the font files in Hashtable order and returns the first whose
        /// glyphs contain code c, or null when none does. Each try goes through FetchFont, so it
        /// caches a font per family and may check a fallback font instead of the family itself.
        /// </summary>
        internal TTFont FindFont(System.Drawing.FontStyle fontstyle, int c)
        {
            TTFont font = null;

            foreach (Object key in mFamilyNames.Keys)
            {
                font = FetchFont(key.ToString(), fontstyle, false);
                if (!font.Glyphs.ContainsChar(c))
                {
                    font = null;
                    continue;
                }

                return font;
            }

            return font;
        }

        /// <summary>
        /// Finds a font whose glyphs cover every character of text except CR and LF, trying the
        /// preloaded families in sorted order first and then every family from the font files. It
        /// returns null for null or empty text, and when no family covers the text. For example,
        /// for A, line feed, B only the codes 65 and 66 are checked.
        /// </summary>
        internal TTFont FindFont(System.Drawing.FontStyle fontstyle, String text)
        {
            if (text == null || text.Length == 0)
            {
                return null;
            }
            TTFont font = null;
            foreach (Object key in mFamiliesConstantCache.Keys)
            {
                font = FetchFont(key.ToString(), fontstyle, false);
                Int32Char[] chars = Int32CharUtil.Instance.StringToInt32CharArray(text);
                int i = 0;
                for (; i < chars.Length; i++)
                {
                    int c = chars[i].CharCode;
                    // Line breaks are skipped, so they never rule a font out.
                    if (c == 10 || c == 13)
                    {
                        continue;
                    }
                    if (!font.Glyphs.ContainsChar(c))
                    {
                        font = null;
                        break;
                    }
                }
                // i equals the length only when the loop ran to the end without finding a missing
                // character.
                if (i == chars.Length && font != null)
                {
                    return font;
                }
            }
            foreach (Object key in mFamilyNames.Keys)
            {
                font = FetchFont(key.ToString(), fontstyle, false);
                Int32Char[] chars = Int32CharUtil.Instance.StringToInt32CharArray(text);
                int i = 0;
                for (; i < chars.Length; i++)
                {
                    int c = chars[i].CharCode;
                    if (c == 10 || c == 13)
                    {
                        continue;
                    }
                    if (!font.Glyphs.ContainsChar(c))
                    {
                        font = null;
                        break;
                    }
                }
                // A full match breaks out and returns this font. When no family matches, font is
                // left null by the last failed try.
                if (i == chars.Length && font != null)
                {
                    break;
                }
            }

            return font;
        }

        /// <summary>
        /// Reads the embedded resource geo_1.ttf fully into memory and parses it with no full name.
        /// IsInternalFont marks the result as the built-in font that FetchFont falls back to.
        /// </summary>
        private static TTFont LoadInternalFont()
        {
            using (Stream stm = PalSystem.FetchResourceStream("Aspose.Cells.geo_1.ttf"))
            {
                byte[] data = new byte[(int)stm.Length];
                stm.Read(data, 0, data.Length);
                TTFontFiler ttff = new TTFontFiler();
                TTFont gf = ttff.Read(data, null);
                gf.IsInternalFont = true;
                return gf;
            }
        }
    }
}
